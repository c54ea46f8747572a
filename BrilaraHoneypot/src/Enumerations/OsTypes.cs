/*
 * Bit flags that combine, for example Windows | Linux equals 3.
 */
using System;

namespace Brilara.Honeypot.Enumerations
{
	[Flags]
	public enum OsTypes
    {
		None = 0,
		Windows = 1,
		Linux = 2,
		MacOS = 4,
		FreeBSD = 8
	}
}
