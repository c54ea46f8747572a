/*
 * Holds the main settings and moves them to and from a UTF-8 JSON file. Each scalar property reads
 * through Volatile and writes under the shared Locker, and the bool is kept as an int so
 * Interlocked can exchange it. LoadFromFile writes the file when it is absent; otherwise it reads
 * the text and calls the overridable Deserialize. Deserialize copies values from a freshly
 * deserialized Settings into this instance.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Net;
using System.Text.Json;
using System.Threading;
using Brilara.Honeypot.Interfaces;

namespace Brilara.Honeypot.Classes
{
	public class Settings : ISettings
	{
		protected object Locker { get; } = new(); // Lock object

		/// <summary>
		/// Used only by Serialize, so output is indented and keeps exact property names.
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

		public string Language
		{
			get => Volatile.Read(ref language);
			set
			{
				lock (Locker)
				{
					Volatile.Write(ref language, value);
				}
			}
		}
		private string language = Custom.DefaultLanguage;

		public string HoneypotList
		{
			get => Volatile.Read(ref honeypotList);
			set
			{
				lock (Locker)
				{
					Volatile.Write(ref honeypotList, value);
				}
			}
		}
		private string honeypotList = GlobalConstants.FnDefaultList;

		public int IpcPort
		{
			get => Volatile.Read(ref ipcPort);
			set
			{
				lock (Locker)
				{
					Interlocked.Exchange(ref ipcPort, value);
				}
			}
		}
		private int ipcPort = Custom.DefaultIpcPort;

		/// <summary>
		/// Stored as 1 for true and 0 for false because Interlocked.Exchange has no bool overload.
		/// The getter turns any nonzero value back into true.
		/// </summary>
		public bool AutoUpdate
		{
			get => Convert.ToBoolean(Volatile.Read(ref autoUpdate), System.Globalization.CultureInfo.InvariantCulture);
			set
			{
				lock (Locker)
				{
					Interlocked.Exchange(ref autoUpdate, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
		}
		private int autoUpdate = 1;
		/// <summary>
		/// TryAdd leaves an existing key unchanged, so a duplicate key keeps its first value.
		/// </summary>
		public ConcurrentDictionary<int, string> GlobalExceptions { get; init; } = [];

		public Settings()
		{
			SetDefaultValues();
		}

		public virtual void LoadFromFile(string path)
		{
			// A missing file is created from the current values, which are the defaults right
			// after construction.
			if (!File.Exists(path))
			{
				// Initialize with default values if file doesn't exist
				SaveToFile(path);
				return;
			}

			// Lock file for reading
			using var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			using var reader = new StreamReader(fileStream, Encoding.UTF8);

			string json = reader.ReadToEnd();
			Deserialize(json);
		}

		// Save data to file with file locking
		public void SaveToFile(string path)
		{
			// Lock file for writing
			using var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
			using var writer = new StreamWriter(fileStream, Encoding.UTF8);

			writer.Write(Serialize());
			writer.Flush();
		}

		public void SetDefaultValues()
		{
			Language = Custom.DefaultLanguage;
			HoneypotList = GlobalConstants.FnDefaultList;
			IpcPort = Custom.DefaultIpcPort;
			AutoUpdate = true;
			GlobalExceptions.Clear();

			int key = 0;
			GlobalExceptions.TryAdd(key, IPAddress.Loopback.ToString());
			key++;
			GlobalExceptions.TryAdd(key, GlobalConstants.InternalIPs);
			key++;
			GlobalExceptions.TryAdd(key, IPAddress.IPv6Loopback.ToString());

		}

		protected void DeserializeCore(string json)
		{
			// The temporary instance runs the constructor, so values absent from the JSON stay at
			// their defaults, and a JSON null gives an all-default instance. Malformed JSON throws
			// before any field here changes.
			Settings data = JsonSerializer.Deserialize<Settings>(json) ?? new();

			IpcPort = data.IpcPort;
			Language = data.Language;
			HoneypotList = data.HoneypotList;
			AutoUpdate = data.AutoUpdate;

			// Clearing first makes the loaded entries replace the existing ones rather than merge
			// with them.
			GlobalExceptions.Clear();
			foreach (var e in data.GlobalExceptions)
			{
				GlobalExceptions.TryAdd(e.Key, e.Value);
			}
		}

		/// <summary>
		/// A derived class can override this and still call DeserializeCore for the shared fields.
		/// </summary>
		public virtual void Deserialize(string json)
		{
			DeserializeCore(json);
		}

		public string Serialize()
		{
			// The generic type is inferred as Settings, so only Settings' public properties are
			// written: Language, HoneypotList, IpcPort, AutoUpdate and GlobalExceptions.
			return JsonSerializer.Serialize(this, jsonOptions);
		}
	}
}
