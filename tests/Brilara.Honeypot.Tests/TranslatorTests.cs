/*
 * Tests BaseTranslator's key=value language files: a default file is loaded first, a current file
 * overrides it key by key, and missing keys fall back to the default. It also checks the shipped
 * Translator.Instance, lookups by int and string keys, unknown keys and formatting.
 */
using Brilara.Honeypot.Classes;

namespace Brilara.Honeypot.Tests;

public sealed class TranslatorTests : IDisposable
{
    /// <summary>
    /// An empty subclass gives each test its own translator fed from temporary files, apart from
    /// the shared Translator.Instance.
    /// </summary>
    private sealed class FileTranslator : BaseTranslator;

    private readonly DirectoryInfo folder = Directory.CreateTempSubdirectory();
    private readonly FileTranslator translator = new();

    public TranslatorTests()
    {
        // Key 1 holds the language name. The spaces around "=" in the key 2 line are expected to
        // be trimmed, since FormatString later yields "Hello world".
        translator.LoadDefault(Write("default.txt", "1=English\n2 = Hello {0}\n3=Bye"));
    }

    public void Dispose() => folder.Delete(true);

    private string Write(string name, string text)
    {
        var path = Path.Combine(folder.FullName, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void InstanceReadsShippedDefaultLanguage()
    {
        Assert.Equal("English", Translator.Instance.Language);
        Assert.Equal("English", Translator.Instance[1]);
    }

    [Fact]
    public void CurrentLanguageOverridesDefaultAndFallsBack()
    {
        // Keys 1 and 2 come from the current file, while key 3, absent there, falls back to the
        // default "Bye".
        translator.LoadCurrent(Write("current.txt", "1=Español\n2=Hola {0}"));

        Assert.Equal("Español", translator.Language);
        Assert.Equal("Hola {0}", translator["2"]);
        Assert.Equal("Bye", translator.GetString(3));
    }

    [Fact]
    public void UnknownKeyThrows()
    {
        // A key missing from both files throws instead of returning an empty text.
        Assert.Throws<ArgumentOutOfRangeException>(() => translator["404"]);
    }

    [Fact]
    public void FormatStringFillsArguments()
    {
        Assert.Equal("Hello world", translator.FormatString(2, "world"));
    }
}
