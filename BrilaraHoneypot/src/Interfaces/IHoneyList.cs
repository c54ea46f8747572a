/*
 * Contract for a list that loads, saves, clears and round-trips itself through JSON text.
 */
namespace Brilara.Honeypot.Interfaces
{
	public interface IHoneyList
	{
		void LoadFromFile(string path);
		void SaveToFile(string path);
		void Clear();
		void Deserialize(string json);
		string Serialize();
	}
}
