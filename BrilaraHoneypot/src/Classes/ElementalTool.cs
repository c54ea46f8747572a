/*
 * Detects the operating system, bitness, ARM architecture and privilege level once, in the static
 * constructor, and then derives the application's folder paths from that result.
 * PopulateEnvironment must run before PopulatePaths because the path rules read RunningOS. On
 * Windows, settings and logs live beside the executable; elsewhere they go under system folders
 * and names are lowercased. PathIdiosyncrasy applies that naming rule, EnsurePaths creates the
 * folders, and the remaining helpers build file paths inside them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Classes;

public static class ElementalTool
{
    public static OsTypes RunningOS { get; private set; } = OsTypes.None;

    public static bool Is64BitsOS { get; private set; } = true;

    public static bool Is64BitsApp { get; private set; } = true;

    public static bool IsArmOs { get; private set; }

    public static bool IsArmApp { get; private set; }

    public static bool IsElevated { get; private set; } = true;

    public static string FolderApplication { get; private set; } = string.Empty;

    public static string FolderLanguages { get; private set; } = string.Empty;

    public static string FolderPlugins { get; private set; } = string.Empty;

    public static string FolderLogs { get; private set; } = string.Empty;

    public static string FolderSettings { get; private set; } = string.Empty;

    public static string FolderTemporary { get; private set; } = string.Empty;

    public static string FolderLocalData { get; private set; } = string.Empty;

    public static string FolderHelp { get; private set; } = string.Empty;

    public static string FolderFlags { get; private set; } = string.Empty;

    /// <summary>
    /// The settings file name gets GlobalConstants.ExtSettings through ChangeExtension and lives in
    /// FolderSettings, so its location follows the OS rule below.
    /// </summary>
    public static string FileNameServerSettings =>
        Path.Combine(FolderSettings, Path.ChangeExtension(GlobalConstants.FnSettings, GlobalConstants.ExtSettings));

    public static string FileNameStaticFlags => Path.Combine(FolderFlags, GlobalConstants.FnStaticFlags);

    static ElementalTool()
    {
        PopulateEnvironment();
        PopulatePaths();
    }

    private static void PopulateEnvironment()
    {
        // Platforms are tested in this order, and an unmatched platform leaves RunningOS at None,
        // which the path rules treat like any non-Windows system.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            RunningOS = OsTypes.Windows;
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            RunningOS = OsTypes.Linux;
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            RunningOS = OsTypes.MacOS;
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.FreeBSD))
        {
            RunningOS = OsTypes.FreeBSD;
        }
        else
        {
            RunningOS = OsTypes.None;
        }

        Is64BitsOS = Environment.Is64BitOperatingSystem;
        Is64BitsApp = Environment.Is64BitProcess;

        // Both 32-bit Arm and Arm64 count as ARM, checked separately for the OS and for this
        // process.
        IsArmOs = RuntimeInformation.OSArchitecture == Architecture.Arm
                  || RuntimeInformation.OSArchitecture == Architecture.Arm64;

        IsArmApp = RuntimeInformation.ProcessArchitecture == Architecture.Arm
                   || RuntimeInformation.ProcessArchitecture == Architecture.Arm64;

        // True when running as administrator or root, per Environment.IsPrivilegedProcess.
        IsElevated = Environment.IsPrivilegedProcess;
    }

    private static void PopulatePaths()
    {
        // Falls back to AppContext.BaseDirectory when GetDirectoryName of the assembly location
        // returns null.
        FolderApplication = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                            ?? AppContext.BaseDirectory;
        FolderFlags = Path.Combine(FolderApplication, PathIdiosyncrasy(GlobalConstants.FolderFlags));
        FolderLanguages = Path.Combine(FolderApplication, PathIdiosyncrasy(GlobalConstants.FolderLanguages));
        FolderPlugins = Path.Combine(FolderApplication, PathIdiosyncrasy(GlobalConstants.FolderPlugins));
        FolderTemporary = Path.GetTempPath();

        // Per-user data sits under the local application data folder; outside Windows both name
        // parts are lowercased, for example "BrilaraSoft" becomes "brilarasoft" before the
        // StrSpace replacement.
        FolderLocalData = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            PathIdiosyncrasy("BrilaraSoft"),
            PathIdiosyncrasy(Custom.AppName));

        // Only Windows keeps settings beside the executable; every other value of RunningOS, None
        // included, uses FolderUnixEtc plus the application name.
        FolderSettings = RunningOS == OsTypes.Windows
            ? Path.Combine(FolderApplication, PathIdiosyncrasy(GlobalConstants.FolderSettings))
            : Path.Combine(GlobalConstants.FolderUnixEtc, PathIdiosyncrasy(Custom.AppName));

        FolderLogs = RunningOS == OsTypes.Windows
            ? Path.Combine(FolderApplication, PathIdiosyncrasy(GlobalConstants.FolderLogs))
            : Path.Combine(GlobalConstants.FolderUnixVarLog, PathIdiosyncrasy(Custom.AppName));

        FolderHelp = Path.Combine(FolderApplication, PathIdiosyncrasy(GlobalConstants.FolderHelp));
    }

    public static string PathIdiosyncrasy(string? path)
    {
        // Null or empty input is returned unchanged.
        if (string.IsNullOrEmpty(path))
        {
            return path!;
        }

        if (RunningOS == OsTypes.Windows)
        {
            return path;
        }

        // Non-Windows names are lowercased with the current culture, and each
        // LocalConstants.StrSpace is replaced by LocalConstants.StrDash.
        return path.ToLower(CultureInfo.CurrentCulture)
            .Replace(LocalConstants.StrSpace, LocalConstants.StrDash, StringComparison.CurrentCulture);
    }

    /// <summary>
    /// The caller decides whether to create the privileged set of folders; the static IsElevated
    /// value is not consulted here.
    /// </summary>
    public static void EnsurePaths(bool elevated)
    {
        // This set includes settings and logs, which outside Windows sit under FolderUnixEtc and
        // FolderUnixVarLog.
        if (elevated)
        {
            if (!Directory.Exists(FolderPlugins))
            {
                Directory.CreateDirectory(FolderPlugins);
            }

            var pluginsDisabled = Path.Combine(FolderPlugins, GlobalConstants.FolderDisabled);
            if (!Directory.Exists(pluginsDisabled))
            {
                Directory.CreateDirectory(pluginsDisabled);
            }

            if (!Directory.Exists(FolderFlags))
            {
                Directory.CreateDirectory(FolderFlags);
            }

            if (!Directory.Exists(FolderLanguages))
            {
                Directory.CreateDirectory(FolderLanguages);
            }

            if (!Directory.Exists(FolderSettings))
            {
                Directory.CreateDirectory(FolderSettings);
            }

            if (!Directory.Exists(FolderLogs))
            {
                Directory.CreateDirectory(FolderLogs);
            }

            if (!Directory.Exists(FolderHelp))
            {
                Directory.CreateDirectory(FolderHelp);
            }
        }

        // The temporary and local data folders are ensured whatever the flag.
        if (!Directory.Exists(FolderTemporary))
        {
            Directory.CreateDirectory(FolderTemporary);
        }

        if (!Directory.Exists(FolderLocalData))
        {
            Directory.CreateDirectory(FolderLocalData);
        }
    }

    public static string GetLanguageFilePath(string languageName)
    {
        // Path.ChangeExtension replaces any extension already on the name, so "fr.txt" and "fr"
        // give the same file.
        return Path.Combine(FolderLanguages, Path.ChangeExtension(languageName, GlobalConstants.ExtLanguage));
    }

    public static string GetListPath(string listName)
    {
        return Path.Combine(FolderSettings, Path.ChangeExtension(listName, GlobalConstants.ExtList));
    }
}
