/*
 * Classifies an address entry as none, single, or /24, /16 or /8 subnet.
 */
namespace Brilara.Honeypot.Enumerations
{
	public enum CidrType
	{
		None,
		Individual,
		Subnet24,
		Subnet16,
		Subnet8,
	}
}
