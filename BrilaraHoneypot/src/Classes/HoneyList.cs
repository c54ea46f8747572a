using System.Collections.Immutable;
using System.Text;
using System.Text.Json;
using Brilara.Honeypot.Interfaces;

namespace Brilara.Honeypot.Classes;

/// <summary>
/// Сборочный класс с основной паутиной
/// </summary>
public sealed class HoneyList : IHoneyList
{
    /// <summary>
    /// Property names must match case exactly on load; trailing commas are accepted, and output is
    /// indented.
    /// </summary>
    private readonly JsonSerializerOptions jsonOptions = new()
    {
        AllowTrailingCommas = true,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.Never,
        IgnoreReadOnlyFields = false,
        IgnoreReadOnlyProperties = false,
        IncludeFields = false,
        PropertyNameCaseInsensitive = false,
        WriteIndented = true
    };

    /// <summary>
    /// Блокировка для потокобезопасного доступа
    /// </summary>
    private readonly ReaderWriterLockSlim locker = new(LockRecursionPolicy.NoRecursion);

    private volatile bool disposedValue = false;

    /// <summary>
    /// Guarded by locker; never touch it outside a lock. Locks do not recurse, so no locked section
    /// may call another locking member.
    /// </summary>
    private readonly List<Honey> hive = [];

    /// <summary>
    /// Возвращает immutable-копию всей паутины
    /// </summary>
    public ImmutableArray<Honey> HiveSnapshot
    {
        get
        {
            locker.EnterReadLock();
            try
            {
                // The copy is taken under the read lock, so later changes never alter the returned
                // array.
                return [.. hive];
            }
            finally
            {
                locker.ExitReadLock();
            }
        }
    }

    /// <summary>
    /// Заменяет сеть по указанному индексу
    /// </summary>
    /// <param name="h">Новый экземпляр Honey</param>
    /// <param name="index">Индекс заменяемой сети</param>
    public void ReplaceHoney(Honey h, int index)
    {
        locker.EnterWriteLock();
        try
        {
            // An out-of-range index is ignored without an exception.
            if ((index >= 0) && (index < hive.Count))
            {
                hive[index] = h;
            }
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }

    /// <summary>
    /// Добавляет сеть в конец паутины
    /// </summary>
    /// <param name="h">Экземпляр сети</param>
    public void AddHoney(Honey h)
    {
        locker.EnterWriteLock();
        try
        {
            hive.Add(h);
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }

    /// <summary>
    /// Очищает паутину
    /// </summary>
    public void Clear()
    {
        locker.EnterWriteLock();
        try
        {
            hive.Clear();
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }

    /// <summary>
    /// Десериализация паутины из json-строки
    /// </summary>
    /// <param name="json">Строка для десериализации</param>
    public void Deserialize(string json)
    {
        // Parsing happens before the lock is taken, so bad JSON throws and leaves the current list
        // unchanged.
        var tempList = JsonSerializer.Deserialize<ImmutableArray<Honey>>(json, jsonOptions);

        locker.EnterWriteLock();
        try
        {
            hive.Clear();
            foreach (var h in tempList)
            { 
                hive.Add(h);    
            }
        }
        finally
        {
            locker.ExitWriteLock();
        }
    }

    /// <summary>
    /// Загрузка паутины из файла
    /// </summary>
    /// <param name="path">Путь расположения файла</param>
    public void LoadFromFile(string path)
    {
        // The list is emptied first, so a missing file or a failed parse leaves it empty. Readers
        // may also see it empty between the two steps.
        Clear();

        if (!File.Exists(path))
            return;

        using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        using var sr = new StreamReader(fs, Encoding.UTF8);
        var text = sr.ReadToEnd();
        Deserialize(text);
    }

    /// <summary>
    /// Сохранение паутины в файл
    /// </summary>
    /// <param name="path">Путь расположения файла</param>
    public void SaveToFile(string path)
    {
        // Create truncates any existing file. UTF-8 here writes a byte order mark, which the
        // reader in LoadFromFile skips.
        using var fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
        using var sw = new StreamWriter(fs, Encoding.UTF8);
        sw.Write(Serialize());
        sw.Flush();
    }

    /// <summary>
    /// Сериализация паутины в строку JSON
    /// </summary>
    /// <returns>Строка с данными</returns>
    public string Serialize()
    {
        ImmutableArray<Honey> tempList;

        locker.EnterReadLock();
        try
        {
            // Copy under the lock and serialize outside it, so writers wait only for the copy.
            tempList = [.. hive];
        }
        finally
        {
            locker.ExitReadLock();
        }

        return JsonSerializer.Serialize(tempList, jsonOptions);
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls do nothing.
        if (!disposedValue)
        {
            if (disposing)
            {
                locker.Dispose();
            }
            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
