/*
 * Holds the words and field layout of IPC messages. Separator delimits the fields, and
 * ProtocolLength sets three fields per message. The Index constants name position 0 for the
 * command or response word and positions 1 and 2 for parameters. Error responses are plain words
 * that a receiver compares against.
 */
namespace Brilara.Honeypot.Classes
{
	// Messages
	public static class IpcProtocol
	{
		/// <summary>
		/// If a parameter contained this three-character sequence, splitting on it would shift
		/// every later field.
		/// </summary>
		public const string Separator = ":§:";

		// Commands
		public const string CmdHello = "HELLO";
		public const string RspOK = "OK";
		public const string RspForcedUpdate = "FORCEUPDATECHECKING";
		public const string CmdIdle = "NOOP";
		public const string RspError = "ERROR";
		public const string CmdGetSettings = "GETSETTINGS";
		public const string CmdGetPluginSettings = "GETPLUGINSETTING";
		public const string CmdSetPluginSettings = "SETPLUGINSETTINGS";
		public const string CmdGetLanguages = "GETLANGUAGES";
		public const string CmdGetLists = "GETLISTS";
		public const string CmdSetLanguage = "SETLANGUAGE";
		public const string CmdSetList = "SETLIST";
		public const string CmdSaveList = "SAVELIST";
		public const string CmdCheckForUpdates = "CHECKUPDATES";
		public const string CmdGetServerFolders = "GETSERVERFOLDERS";
		public const string CmdDeleteOldLogs = "DELETEOLDLOGS";
		public const string CmdDeleteCurrentLog = "DELETECURRENTLOG";
		public const string CmdShowLogTail = "SHOWLOGTAIL";

		// Responses
		public const string RspSettings = "SETTINGS";
		public const string RspServerFolders = "SERVERFOLDERS";
		public const string RspNoNewVersion = "NONEWVERSION";
		public const string RspNewVersion = "NEWVERSION";
		public const string RspPluginSettings = "PLUGINSETTINGS";
		public const string RspLists = "LISTS";
		public const string CmdSetSettings = "SETSETTINGS";
		public const string CmdGetList = "GETLIST";
		public const string CmdEnumerateLogFiles = "ENUMERATELOGS";
		public const string CmdGetPluginsInfo = "GETPLUGINSINFO";
		public const string CmdUpdateList = "UPDATELIST";
		public const string CmdRestartServer = "RESTARTSERVER";
		public const string CmdSetIpcPort = "SET_IPC_PORT";
		public const string CmdChangeGlobalExtensions = "CHANGEGLOBALEXTENSIONS";

		// Expected responses
		public const string RspList = "LIST";
		public const string RspLanguages = "LANGUAGES";
		public const string RspLogNames = "LOGNAMES";
		public const string RspPluginsInfo = "PLUGINSINFO";

		public const string RspAboutToRestart = "ABOUTTORESTART";

		public const string RspLogTail = "LOGTAIL";


		/// <summary>
		/// Equals IndexParameter2 + 1, so a message of this length has exactly the three indexed
		/// positions.
		/// </summary>
		public const int ProtocolLength = 3;

		public const int IndexCommandResponse = 0;
		public const int IndexParameter1 = 1;
		public const int IndexParameter2 = 2;

		// Error responses
		public const string ErrorBadCommand = "ERROR_BAD_COMMAND";
		public const string ErrorBadProtocol = "ERROR_BAD_PROTOCOL";
		public const string RspBadStatus = "ERROR_BAD_STATUS";
		public const string RspBadArgument = "ERROR_BAD_ARGUMENT";
	}
}
