/*
 * Marks an address as IPv4, IPv6, or None when neither applies.
 */
namespace Brilara.Honeypot.Enumerations
{
	public enum IpType
	{
		None,
		IPv4,
		IPv6,
	}
}
