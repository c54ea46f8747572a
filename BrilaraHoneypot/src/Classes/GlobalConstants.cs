/*
 * Collects constants shared across the application: folder names and Unix paths, shell and
 * extension names, file masks, file name and log formats, text separators, numeric limits, and
 * sc.exe and systemctl command templates. Several masks are composed from the extension constants
 * at compile time, so editing an extension also changes its matching mask.
 */
namespace Brilara.Honeypot.Classes
{
	public static class GlobalConstants
	{
		// Folders
		public const string FolderLanguages = "languages";
		public const string FolderFlags = "flags";
		public const string FolderPlugins = "plugins";
		public const string FolderDisabled = "disabled";
		public const string FolderSettings = "settings";
		public const string FolderLogs = "logs";
		public const string FolderHelp = "docs";
		public const string FolderUnixEtc = "/etc";
		public const string ArgAuto = "-auto";
		public const string LinuxProgramsPath = "/usr/local/bin";
		public const string LinuxServiceFilesPath = "/etc/systemd/system/";
		public const string FolderUnixVarLog = "/var/log";

		// Shells
		public const string ShellWindows = "cmd.exe";
		public const string ShellLinux = "bash";

		// Extensions
		public const string ExtCompact = ".compact";
		public const string ExtBat = ".bat";
		public const string ExtBash = ".sh";
		/// <summary>
		/// Same value as ExtLog, so MaskLanguages and MaskLogs both expand to "*.txt" and match the
		/// same files within one folder.
		/// </summary>
		public const string ExtLanguage = ".txt";
		public const string ExtExe = ".exe";
		public const string ExtService = ".service";
		public const string ExtDll = ".dll";
		public const string ExtSettings = ".ini";
		public const string ExtLog = ".txt";
		public const string ExtList = ".lst";

		// Masks for file enumeration
		public const string MaskLanguages = $"*{ExtLanguage}";
		public const string MaskLogs = $"*{ExtLog}";
		public const string MaskLists = $"*{ExtList}";

		// File names
		public const string FnSettings = "settings";
		public const string FnStaticFlags = "ipc-flags";
		public const string FnDefaultList = "honeypots";
		public const string ServiceName = "Brilara.Honeypot.Server";
		// Plugins 
		public const string MaskPlugins = $"*{ExtDll}";

		// Formats
		public const string FormatLogFileNameDT = "yyyyMMdd";
		public const string DemoPlugin = $"demo-plugin{ExtDll}";
		/// <summary>
		/// Composite format string with two placeholders, filled by string.Format at the call site.
		/// </summary>
		public const string FnLog = "{0} Log {1}";

		/// <summary>
		/// The trailing Z is not a custom format specifier, so it is copied literally rather than
		/// taken from the value's kind or offset.
		/// </summary>
		public const string LogDateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

		// Messages
		public const string LogErrorString = "ERROR!";

		// Characters
		public const char CidrSeparator = '/';
		public const char CharSpace = ' ';
		public const char IpSeparator = '.';

		public const char CharOpenPluginInfo = '[';
		public const char CharClosePluginInfo = ']';

		public const char CharComma = ',';

		// Strings
		public const string GlobalYes = "y";
		public const string GlobalNo = "n";
		/// <summary>
		/// Multi-character separators: splitting on one gives wrong pieces if the joined text
		/// itself contains the same sequence.
		/// </summary>
		public const string FileSeparator = "<|>";
		public const string LogTailSeparator = "<#@§  ~  §@#>";
		public const string SafeSeparator = "<||¿¿¤?||>";
		public const string CommandSeparator = " ";
		public const string GeneralShortFormat = "g";
		public const string AllInterfaces = "*";
		public const string Any = "*";
		public const string AllInterfacesV6 = "*6";
		public const int PluginException = 666666;
		public const string AnswerEnd = ".";
		/// <summary>
		/// Settings.SetDefaultValues puts this range into GlobalExceptions, in CIDR form with
		/// CidrSeparator before the prefix length.
		/// </summary>
		public const string InternalIPs = "192.168.0.0/24";
		// For multiform app so it generates always the same for a given location this application is installed in
		public const string InstallationUniqueId = "{EF5BD5E5-7F4B-4264-82DE-DA959AF352AE}"; 

		// Limits
		public const int MaxTCPLength = 1074790400;
		public const int HelpFileFirstIndex = 10003;
		public const int MaxLogTail = 20;
		public const string BaseBlockerRuleNameW = "{0} Blocker Plugin";

		// Service commands
		public const string ServiceManagerWindows = "sc.exe";
		public const string ServiceManagerLinux = "systemctl";
		public const string StopServiceWindows = "stop {0}";
		public const string UninstallServiceWindows = "delete {0}";
		/// <summary>
		/// sc.exe needs a space after each "name=" option, as in "start= auto". {0} is the service
		/// name, {1} the executable path in quotes and {2} the display name.
		/// </summary>
		public const string InstallServiceWindows = "create {0} start= auto binpath= \"{1}\" displayname= \"{2}\"";
		public const string StopServiceLinux = "stop {0}";
		public const string UninstallServiceLinux = "disable {0}";

		// Port range
		public const int MinPort = 1;
		public const int MaxPort = 65535;
		/// <summary>
		/// Together with HelpFileFirstIndex this spans 28 values inclusive.
		/// </summary>
		public const int HelpFileLastIndex = 10030;
	}
}
