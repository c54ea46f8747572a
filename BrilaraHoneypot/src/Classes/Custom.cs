/*
 * Holds compile-time identity constants for the application: display and service names per
 * platform, assembly file names, web locations, version, default language and default IPC port.
 */
namespace Brilara.Honeypot.Classes
{
    public static class Custom
    {
        public const string AppName = "Brilara Honeypot";
        public const string AuthorLong = "Alex Sample, SampleSoft";
        public const string AuthorShort = "SampleSoft";
        public const string Contact = "support@samplesoft.example";
        public const string ServiceNameWindows = "BrilaraHoneypot";
        public const string ServiceNameLinux = "brilara-honeypot";
        public const string AppNameLinux = "brilara-honeypot";
        public const string CommonAssemblyFullName = "brilara-honeypot-common.dll";
        public const string UninstallAssemblyName = "uninstall";
        public const string ClientAssemblyName = "honeypot";
        public const string DaemonAssemblyName = "honeypot-daemon";
		public const string DumpAssemblyName = "createdump";
		public const string RootWebSite = "https://www.samplesoft.example";
        /// <summary>
        /// Interpolation is allowed in a const here only because every part is itself a constant
        /// string, so changing RootWebSite moves both this value and WebSiteUpdate.
        /// </summary>
        public const string ProgramWebSite = $"{RootWebSite}/cobianhoneypot.html";
        public const string WebSiteUpdate = $"{RootWebSite}/Brilara_Honeypot_Version.txt";
        /// <summary>
        /// UpdateClass starts from this value for its own Version.
        /// </summary>
        public const string Version = "1.0.00";
        public const string DefaultLanguage = "english";
        /// <summary>
        /// Settings.IpcPort starts here and SetDefaultValues restores it.
        /// </summary>
        public const int DefaultIpcPort = 9500;

        #region Command line client constants
        public const string ClientNameCmdLine = "Command line client";
        #endregion
    }
}
