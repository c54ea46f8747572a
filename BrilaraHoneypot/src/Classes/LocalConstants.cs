/*
 * Shared string values for local use; the assembly names below decide which plugin dependencies
 * PluginContext loads from the default context.
 */
namespace Brilara.Honeypot.Classes
{
	public static class LocalConstants
	{
		/// <summary>
		/// Separator between key and value in dictionary lines.
		/// </summary>
		public const string DictionarySeparator = "="; // Dictionary separator
		public const string IndexLanguageName = "1";
		public const string StrSpace = " ";
		public const string StrDash = "-";
		public const string PropertySupportedOS = "SupportedOS";
		#region Plugin-specific constants

		// System assemblies
		public const string SystemAssemblyPrefix = "System.";
		public const string MicrosoftAssemblyPrefix = "Microsoft.";
		/// <summary>
		/// This name and the next two must match exactly, while the two prefixes above are matched
		/// with an ordinal StartsWith.
		/// </summary>
		public const string NetStandardAssembly = "netstandard";
		public const string MscorlibAssembly = "mscorlib";
		public const string CoreLibAssembly = "System.Private.CoreLib";

		#endregion
	}
}
