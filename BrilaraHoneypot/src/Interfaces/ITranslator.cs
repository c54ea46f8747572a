/*
 * Looks up translated strings by text or integer key, formats them with arguments, and loads
 * default and current language files.
 */
namespace Brilara.Honeypot.Interfaces
{
	public interface ITranslator
	{
		string? this[string key] { get; }
		string? this[int key] { get; }
		string Language { get; }
		void LoadDefault(string path);
		void LoadCurrent(string path);
		string? GetString(string key);
		string? GetString(int key);
		string FormatString(string key, params string[] arguments);
		string FormatString(int key, params string[] arguments);
	}
}
