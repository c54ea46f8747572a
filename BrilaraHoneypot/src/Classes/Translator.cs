/*
 * Gives one lazily built, thread-safe shared Translator whose constructor loads the default
 * language file.
 */
using System;
namespace Brilara.Honeypot.Classes
{
	public sealed class Translator : BaseTranslator
	{
		private static readonly Lazy<Translator> instance = new(() => new Translator());

		public static Translator Instance => instance.Value;

		private Translator()
		{ 
			LoadDefault(ElementalTool.GetLanguageFilePath(Custom.DefaultLanguage));
		}

	}
}
