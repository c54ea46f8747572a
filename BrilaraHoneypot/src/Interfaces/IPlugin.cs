/*
 * Plugin contract: descriptive strings, setup with shared settings, translator and logger,
 * cleanup, an async action per connection, and reading or replacing the plugin's own settings.
 */
using System.Threading.Tasks;
using Brilara.Honeypot.Classes;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Interfaces
{
	public interface IPlugin
	{
		string PluginName { get; }
		string PluginAuthor { get; }
		string PluginContact { get; }
		string PluginVersion { get; }
		string PluginWeb { get; }
		string PluginDescription { get; }
		string PluginId { get; }

		/// <summary>
		/// Static abstract, so it is read from the plugin type without an instance.
		/// </summary>
		abstract static OsTypes SupportedOS { get; }

		void Initialize(ISettings settings, ITranslator translator, ILogger logger);

		void CleanUp();

		Task<bool> ActionAsync(ConnectionInfo info);

		// Settings
		ISettings GetPluginSettings();
		bool SetPluginSettings(string settings, out string errorMessage);

	}
}
