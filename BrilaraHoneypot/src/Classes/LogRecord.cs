namespace Brilara.Honeypot.Classes;

/// <summary>
/// Запись журнала
/// </summary>
public record LogRecord
{
    /// <summary>
    /// Plugin name and id stay null for entries not coming from a plugin.
    /// </summary>
    public LogRecord(string message) : this(message, false, null, null)
    {
    }

    public LogRecord(string message, bool isError) : this(message, isError, null, null)
    {
    }

    /// <param name="message">Сообщение</param>
    public LogRecord(string message, bool isError, string? pluginName, string? pluginId)
    {
        Message = message;
        IsError = isError;
        PluginName = pluginName;
        PluginId = pluginId;
        // Local time, taken when the record is built. Record equality compares it too, so the same
        // message logged at different moments gives unequal records.
        Timestamp = DateTime.Now;
    }

    /// <summary>
    /// Сообщение
    /// </summary>
    public string Message { get; } = string.Empty;

    /// <summary>
    /// Признак ошибки
    /// </summary>
    public bool IsError { get; }

    /// <summary>
    /// Время регистрации события
    /// </summary>
    public DateTime Timestamp { get; }

    /// <summary>
    /// Имя плагина-источника лога (для внешних плагинов)
    /// </summary>
    public string? PluginName { get; }

    /// <summary>
    /// Id плагина-источника лога (для внешних плагинов)
    /// </summary>
    public string? PluginId { get; }
}
