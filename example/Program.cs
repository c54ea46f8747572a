// Example: the common library's translator, address rules and one IPC message over loopback.
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using Brilara.Honeypot.Classes;
using Brilara.Honeypot.Enumerations;

Console.WriteLine($"Language: {Translator.Instance.Language}");

var settings = new Settings();

foreach (var address in args)
{
    // IsIp returns IpType.None for text that is not an address. Such arguments are reported and
    // skipped, so the Parse below only runs on text that IsIp accepted.
    var version = NetTools.IsIp(address);

    if (version == IpType.None)
    {
        Console.WriteLine($"{address}: no address");
        continue;
    }

    var ip = IPAddress.Parse(address.Trim());
    // FirstOrDefault gives the first global exception range that contains the address. It gives
    // null when no range does, which selects the "not covered" text.
    var covering = settings.GlobalExceptions.Values.FirstOrDefault(e => NetTools.IsInRange(ip, e));
    Console.WriteLine(covering is null
        ? $"{address}: {version}, not covered"
        : $"{address}: {version}, covered by {covering}");
}

// Port 0 lets the operating system pick a free port. The client reads the chosen port back from
// LocalEndpoint.
var listener = new TcpListener(IPAddress.Loopback, 0);
listener.Start();
using var client = new TcpClient();
await client.ConnectAsync(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
using var server = await listener.AcceptTcpClientAsync();

// args.FirstOrDefault() is null when no arguments were given, so the first parameter may be
// absent.
await NetTools.SendMessageAsync(client.GetStream(), IpcProtocol.CmdHello,
    args.FirstOrDefault(), null, CancellationToken.None);

// Each message is framed as a 4-byte big-endian length followed by that many payload bytes.
// Reading it back undoes the sender's steps in reverse order: decode the UTF-8 text, unspice it,
// then split it into a command and two parameters.
var header = new byte[4];
await NetTools.ReadExactlyAsync(server.GetStream(), header, CancellationToken.None);
var payload = new byte[BinaryPrimitives.ReadInt32BigEndian(header)];
await NetTools.ReadExactlyAsync(server.GetStream(), payload, CancellationToken.None);

var command = NetTools.DecodeProtocol(
    NetTools.UnspiceString(NetTools.Utf8NoBom.GetString(payload)), out var parameter1, out var parameter2);
Console.WriteLine($"IPC message read back: {command} [{parameter1}] [{parameter2}]");
listener.Stop();
