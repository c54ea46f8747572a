/*
 * Checks that ElementalTool builds paths to suit the running operating system, and that
 * PluginContext loads an assembly a second time into its own load context.
 */
using System.Reflection;
using System.Runtime.Loader;
using Brilara.Honeypot.Classes;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Tests;

public class EnvironmentTests
{
    [Fact]
    public void ElementalToolBuildsPathsForThisOS()
    {
        var onWindows = OperatingSystem.IsWindows();
        Assert.Equal(onWindows, ElementalTool.RunningOS == OsTypes.Windows);

        Assert.Equal(Path.Combine(ElementalTool.FolderApplication, "languages", "english.txt"),
            ElementalTool.GetLanguageFilePath(Custom.DefaultLanguage));
        // The list file is expected under the application's settings folder on Windows and under
        // /etc/brilara-honeypot elsewhere.
        Assert.Equal(Path.Combine(onWindows ? Path.Combine(ElementalTool.FolderApplication, "settings") : "/etc/brilara-honeypot",
            "honeypots.lst"), ElementalTool.GetListPath(GlobalConstants.FnDefaultList));
        Assert.Equal(onWindows ? "Brilara Honeypot" : "brilara-honeypot", ElementalTool.PathIdiosyncrasy("Brilara Honeypot"));
    }

    [Fact]
    public void PluginContextLoadsAssemblyIntoItsOwnContext()
    {
        var path = typeof(NetTools).Assembly.Location;
        var context = new PluginContext(path, true);

        var assembly = context.LoadFromAssemblyPath(path);
        var isIp = assembly.GetType(typeof(NetTools).FullName!)!.GetMethod(nameof(NetTools.IsIp))!;

        Assert.Same(context, AssemblyLoadContext.GetLoadContext(assembly));
        Assert.NotSame(typeof(NetTools).Assembly, assembly);
        // IsIp is called through reflection because the copy in the new context is a different
        // type from the compiled NetTools. The enum result is compared as int because the IpType
        // types from the two loads also differ.
        Assert.Equal((int)IpType.IPv6, (int)isIp.Invoke(null, ["::1"])!);
        // Unload throws for a non-collectible context, so this test also expects the context built
        // above to be collectible.
        context.Unload();
    }
}
