/*
 * Carries update information as JSON. Project name, version, details and publishing date are
 * serialized, while ErrorMessage and IsNewVersion stay local. Deserialize copies the four
 * serialized values from a new instance into this one and leaves the two ignored properties
 * untouched.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brilara.Honeypot.Classes
{
    // Class used to send/receive update information
    public class UpdateClass
    {
		[JsonIgnore]
		public string? ErrorMessage {  get; set; }

		[JsonIgnore]
		public bool IsNewVersion { get; set; }

		public string? ProjectName { get; set; } = Custom.AppName;

        public string? Version { get; set; } = Custom.Version;

        public string? Details { get; set; }

        /// <summary>
        /// Local time, stamped at construction and again by SetDefaultValues.
        /// </summary>
        public DateTime PublishingDate { get; set; } = DateTime.Now;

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

        public UpdateClass()
        {
			SetDefaultValues();
        }

        public string Serialize()
        {
            return JsonSerializer.Serialize(this, jsonOptions);
        }
		
		public void SetDefaultValues()
		{
			ProjectName = Custom.AppName;
			Version = Custom.Version;
			Details = null;
			PublishingDate = DateTime.Now;
		}

        public void Deserialize(string json)
        {
            // A JSON null gives a fresh instance, so the values fall back to this program's name,
            // version and the current time.
            UpdateClass data = JsonSerializer.Deserialize<UpdateClass>(json) ?? new();
			
			ProjectName = data.ProjectName;
			Version = data.Version;
			Details = data.Details;
			PublishingDate = data.PublishingDate;
        }
    }
}
