/*
 * Settings contract: file load and save, reset to defaults, and a JSON text round-trip.
 */
namespace Brilara.Honeypot.Interfaces
{
	public interface ISettings
	{
		void LoadFromFile(string path);
		void SaveToFile(string path);
		void SetDefaultValues();
		void Deserialize(string json);
		string Serialize();
	}
}
