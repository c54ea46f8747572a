/*
 * Checks that Settings survive a file round trip and that SetDefaultValues restores defaults. It
 * also checks two rules: a missing file is created from the current values, and Deserialize
 * replaces the exception list. The last test uses the shared GlobalSettings singleton, so it
 * detaches its event handler afterwards.
 */
using Brilara.Honeypot.Classes;
using Brilara.Honeypot.Engine.Classes;

namespace Brilara.Honeypot.Tests;

public sealed class SettingsTests : IDisposable
{
    private readonly DirectoryInfo folder = Directory.CreateTempSubdirectory();

    public void Dispose() => folder.Delete(true);

    [Fact]
    public void SavedSettingsLoadIntoNewInstanceAndDefaultsRestore()
    {
        var path = Path.Combine(folder.FullName, "settings.ini");
        var saved = new Settings { Language = "spanish", IpcPort = 9600, AutoUpdate = false };
        saved.GlobalExceptions.TryAdd(3, "10.0.0.0/8");
        saved.SaveToFile(path);

        var loaded = new Settings();
        loaded.LoadFromFile(path);

        Assert.Equal(("spanish", 9600, false), (loaded.Language, loaded.IpcPort, loaded.AutoUpdate));
        // Entries are sorted by key so that the comparison does not depend on dictionary
        // enumeration order.
        Assert.Equal(saved.GlobalExceptions.OrderBy(e => e.Key), loaded.GlobalExceptions.OrderBy(e => e.Key));

        // Defaults overwrite the loaded values, including the exception list, which becomes the
        // three default ranges.
        loaded.SetDefaultValues();
        Assert.Equal(("english", 9500, true), (loaded.Language, loaded.IpcPort, loaded.AutoUpdate));
        Assert.Equal(["127.0.0.1", "192.168.0.0/24", "::1"], loaded.GlobalExceptions.OrderBy(e => e.Key).Select(e => e.Value));
    }

    [Fact]
    public void LoadFromMissingFileWritesCurrentValues()
    {
        var path = Path.Combine(folder.FullName, "missing.ini");
        var settings = new Settings { IpcPort = 9700 };

        // When the file is absent, LoadFromFile is expected to write the instance's current values
        // to it, byte for byte as Serialize produces them.
        settings.LoadFromFile(path);

        Assert.Equal(settings.Serialize(), File.ReadAllText(path));
    }

    [Fact]
    public void DeserializeReplacesExceptionList()
    {
        var settings = new Settings();

        // Only key 7 may remain afterwards, so the list is replaced, not merged.
        settings.Deserialize("""{ "GlobalExceptions": { "7": "10.1.0.0/16" } }""");

        Assert.Equal(7, Assert.Single(settings.GlobalExceptions).Key);
    }

    [Fact]
    public void GlobalSettingsRaisesLoadedEventAfterValuesAreLoaded()
    {
        var path = Path.Combine(folder.FullName, "global.ini");
        new Settings { IpcPort = 9800 }.SaveToFile(path);
        var portWhenRaised = 0;
        // The handler reads the singleton's port at the moment the event is raised. 9800 proves
        // the event fires only after the file's values are applied.
        void Handler(object? sender, EventArgs e) => portWhenRaised = GlobalSettings.Instance.IpcPort;

        GlobalSettings.Instance.OnSettingsLoaded += Handler;
        try
        {
            GlobalSettings.Instance.LoadFromFile(path);
        }
        finally
        {
            // The handler is removed in finally because the singleton outlives this test and would
            // otherwise keep the handler attached.
            GlobalSettings.Instance.OnSettingsLoaded -= Handler;
        }

        Assert.Equal(9800, portWhenRaised);
    }
}
