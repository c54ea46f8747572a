/*
 * Describes one configured listener: the address and port to bind, its plugin and exception lists,
 * whether to run in parallel and whether it is enabled.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Classes;

public class Honey
{
    public string Address { get; set; } = IPAddress.Any.ToString();

    public int Port { get; set; }

    public Collection<string> Plugins { get; init; } = [];

    public Collection<string> Exceptions { get; init; } = [];

    public bool ParallelExecution { get; set; } = true;

    public bool Enabled { get; set; } = true;

    public IpType IPVersion
    {
        get
        {
            try
            {
                // Address is parsed on every read, and unparsable text or null ends in the catch
                // and yields IpType.None.
                return IPAddress.Parse(Address).AddressFamily switch
                {
                    AddressFamily.InterNetwork => IpType.IPv4,
                    AddressFamily.InterNetworkV6 => IpType.IPv6,
                    _ => IpType.None
                };
            }
            catch
            {
                return IpType.None;
            }
        }
    }
}
