/*
 * Logging contract with open and close calls around writing LogRecord entries.
 */
using Brilara.Honeypot.Classes;

namespace Brilara.Honeypot.Interfaces
{
	public interface ILogger
	{
		void OpenLog();
		void CloseLog();
		void Log(LogRecord record);
	}
}
