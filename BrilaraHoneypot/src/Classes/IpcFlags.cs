/*
 * Stores the preferred IPC port and language as JSON.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brilara.Honeypot.Classes;

public class IpcFlags
{
    /// <summary>
    /// IncludeFields is false, so this private field is not written to the JSON.
    /// </summary>
    private readonly JsonSerializerOptions jsonOptions = new()
    {
        AllowTrailingCommas = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never,
        IgnoreReadOnlyFields = false,
        IgnoreReadOnlyProperties = false,
        IncludeFields = false,
        PropertyNameCaseInsensitive = false,
        WriteIndented = true
    };

    public int PreferredPort { get; set; } = Custom.DefaultIpcPort;

    public string PreferredLanguage { get; set; } = Custom.DefaultLanguage;

    public string Serialize()
    {
        return JsonSerializer.Serialize(this, jsonOptions);
    }

    public void Deserialize(string json)
    {
        // Values are copied onto this instance; a JSON null or a missing property falls back to
        // the defaults of a new IpcFlags, not to the current values.
        var newer = JsonSerializer.Deserialize<IpcFlags>(json) ?? new IpcFlags();
        PreferredPort = newer.PreferredPort;
        PreferredLanguage = newer.PreferredLanguage;
    }
}
