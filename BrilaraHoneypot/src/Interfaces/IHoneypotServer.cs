/*
 * Contract for a server that can be started and stopped.
 */
namespace Brilara.Honeypot.Interfaces
{
	public interface IHoneypotServer
	{
		void StartServer();
		void StopServer();
	}
}
