/*
 * Holds the details of one connection: remote and local endpoints, the listening port, whether it
 * is TCP, a time stamp, the open stream and a list of exception strings.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;

namespace Brilara.Honeypot.Classes;

public class ConnectionInfo
{
    public IPAddress RemoteAddress { get; set; } = IPAddress.None;

    public int RemotePort { get; set; }

    public IPAddress LocalAddress { get; set; } = IPAddress.None;

    public int ListeningPort { get; set; }

    public int LocalPort { get; set; }

    public bool IsTCP { get; set; } = true;

    public DateTime TimeStamp { get; set; }

    public NetworkStream? ConnectionStream { get; set; }

    public Collection<string> LocalExceptions { get; } = [];
}
