/*
 * Looks up localized strings by key in two ordinal dictionaries. Current holds the chosen language
 * and English is the fallback, and each is filled from a text file of key and value lines.
 * LoadCurrent and LoadDefault replace a dictionary's contents while holding Locker. GetString
 * checks Current first, then English, and throws when neither has the key; the indexers,
 * FormatString and Language all go through it.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Text;
using Brilara.Honeypot.Interfaces;

namespace Brilara.Honeypot.Classes;

public abstract class BaseTranslator : ITranslator
{
    protected object Locker { get; } = new();

    protected ConcurrentDictionary<string, string> English { get; } =
        new(StringComparer.Ordinal);

    protected ConcurrentDictionary<string, string> Current { get; } =
        new(StringComparer.Ordinal);

    public string Language
    {
        get
        {
            try
            {
                // Language is read from whichever dictionary holds this entry, and any lookup
                // failure yields null instead of an exception.
                return GetString(LocalConstants.IndexLanguageName);
            }
            catch
            {
                return null!;
            }
        }
    }

    public string this[string key]
        => GetString(key);

    public string this[int key]
        => GetString(key);

    public string FormatString(string key, params string[] arguments)
    {
        var format = GetString(key);
        // A FormatException from a placeholder with no matching argument reaches the caller.
        return string.Format(CultureInfo.CurrentCulture, format, arguments);
    }

    public string FormatString(int key, params string[] arguments)
    {
        var format = GetString(key);
        return string.Format(CultureInfo.CurrentCulture, format, arguments);
    }

    public string GetString(string key)
    {
        string value;
        bool success;

        lock (Locker)
        {
            success = Current.TryGetValue(key, out value!);
        }

        if (success)
        {
            return value ?? string.Empty;
        }

        success = English.TryGetValue(key, out value!);

        if (success)
        {
            return value ?? string.Empty;
        }

        throw new ArgumentOutOfRangeException(nameof(key));
    }

    public string GetString(int key)
    {
        // The key is rendered with the invariant culture, so 42 becomes "42" whatever the current
        // culture is.
        return GetString(key.ToString(CultureInfo.InvariantCulture));
    }

    public void LoadCurrent(string path)
    {
        lock (Locker)
        {
            LoadLanguage(path, false);
        }
    }

    public void LoadDefault(string path)
    {
        lock (Locker)
        {
            LoadLanguage(path, true);
        }
    }

    private void LoadLanguage(string path, bool isDefault)
    {
        var language = isDefault ? English : Current;
        // Clearing happens before the file is opened, so if opening throws, that dictionary is
        // left empty.
        language.Clear();

        using var fileStream =
            new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        using var reader = new StreamReader(fileStream, Encoding.UTF8);

        string? line;

        while ((line = reader.ReadLine()) is not null)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            // The key is the text before the first separator and the value is everything after it,
            // both trimmed; lines with no separator are dropped.
            var split = line.IndexOf(LocalConstants.DictionarySeparator, StringComparison.Ordinal);

            if (split > -1)
            {
                // TryAdd keeps the first value when a key repeats.
                language.TryAdd(line[..split].Trim(), line[(split + 1)..].Trim());
            }
        }
    }
}
