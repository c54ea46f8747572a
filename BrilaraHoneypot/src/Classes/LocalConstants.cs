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
		public const string SystemAssembly1 = "System.";
		public const string SystemAssembly2 = "Microsoft.";
		public const string SystemAssembly3 = "netstandard";
		public const string SystemAssembly4 = "mscorlib";
		public const string SystemAssembly5 = "System.Private.CoreLib";

		#endregion
	}
}
