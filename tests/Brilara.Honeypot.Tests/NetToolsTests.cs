/*
 * Covers NetTools end to end: address and range parsing, CIDR building, IPC message encoding and
 * decoding, the reversible spicing step, and length-framed sending over a real loopback TCP
 * connection. ConnectAsync gives each socket test a connected client and server pair.
 */
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using Brilara.Honeypot.Classes;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Tests;

public class NetToolsTests
{
    [Theory]
    [InlineData("192.168.0.7", IpType.IPv4)]
    [InlineData("[::1]", IpType.IPv6)]
    [InlineData(" ", IpType.None)]
    [InlineData("not-an-address", IpType.None)]
    public void IsIpTellsVersion(string text, IpType expected)
    {
        Assert.Equal(expected, NetTools.IsIp(text));
    }

    [Fact]
    public void IsValidRangeParsesCidr()
    {
        Assert.True(NetTools.IsValidRange("10.0.0.0/8"));
        Assert.False(NetTools.IsValidRange("10.0.0.0/x"));
    }

    /// <summary>
    /// For IPv6 the prefix is cut the same way as for IPv4. 2001:db8:1:2::5 keeps its first 24 bits
    /// 20 01 0d and zeroes the byte b8, giving 2001:d00::/24. Individual returns the bare address
    /// and None an empty string.
    /// </summary>
    [Theory]
    [InlineData(CidrType.Subnet8, "10.20.30.40", "10.0.0.0/8")]
    [InlineData(CidrType.Subnet16, "10.20.30.40", "10.20.0.0/16")]
    [InlineData(CidrType.Subnet24, "10.20.30.40", "10.20.30.0/24")]
    [InlineData(CidrType.Subnet24, "2001:db8:1:2::5", "2001:d00::/24")]
    [InlineData(CidrType.Individual, "10.20.30.40", "10.20.30.40")]
    [InlineData(CidrType.None, "10.20.30.40", "")]
    public void GetCidrBuildsRange(CidrType suffix, string address, string expected)
    {
        Assert.Equal(expected, NetTools.GetCidr(address, suffix));
    }

    [Theory]
    [InlineData("10.0.0.127", "10.0.0.0/25", true)]
    [InlineData("10.0.0.128", "10.0.0.0/25", false)]
    [InlineData("10.0.0.1", "::/0", false)]
    [InlineData("10.0.0.1", "10.0.0.0/33", false)]
    [InlineData("10.0.0.1", "10.0.0.1", true)]
    [InlineData("10.0.0.1", " ", false)]
    public void IsInRangeMatchesPrefix(string address, string mask, bool expected)
    {
        Assert.Equal(expected, NetTools.IsInRange(IPAddress.Parse(address), mask));
    }

    [Fact]
    public void ProtocolRoundTripKeepsFields()
    {
        // The parameter contains "§", which also appears between fields in the message text, and
        // the round trip must keep it intact. The null second parameter comes back as an empty
        // string.
        var encoded = NetTools.EncodeProtocol(IpcProtocol.CmdSetList, "a§b", null);

        Assert.Equal(IpcProtocol.CmdSetList, NetTools.DecodeProtocol(encoded, out var p1, out var p2));
        Assert.Equal(("a§b", ""), (p1, p2));
    }

    /// <summary>
    /// The test expects a command followed by a single field to be a protocol error and blank text
    /// to be a command error, with the first parameter null in both cases.
    /// </summary>
    [Theory]
    [InlineData("HELLO:§:only-one", IpcProtocol.ErrorBadProtocol)]
    [InlineData(" ", IpcProtocol.ErrorBadCommand)]
    public void DecodeRejectsBadMessages(string message, string expected)
    {
        Assert.Equal(expected, NetTools.DecodeProtocol(message, out var p1, out _));
        Assert.Null(p1);
    }

    [Fact]
    public void SpiceStringIsReversible()
    {
        // Non-ASCII letters check that spicing and unspicing survive multi-byte UTF-8 characters.
        var text = NetTools.EncodeProtocol(IpcProtocol.CmdHello, "ünï");

        var spiced = NetTools.SpiceString(text);

        Assert.NotEqual(text, spiced);
        Assert.Equal(text, NetTools.UnspiceString(spiced));
    }

    [Fact]
    public async Task SentMessageReadsBackThroughLengthHeader()
    {
        var (client, server, listener) = await ConnectAsync();
        using (client)
        using (server)
        {
            await NetTools.SendMessageAsync(client.GetStream(), IpcProtocol.CmdHello, "10.0.0.1", null, default);

            var header = new byte[4];
            Assert.True(await NetTools.ReadExactlyAsync(server.GetStream(), header, default));
            var payload = new byte[BinaryPrimitives.ReadInt32BigEndian(header)];
            Assert.True(await NetTools.ReadExactlyAsync(server.GetStream(), payload, default));

            var message = NetTools.UnspiceString(NetTools.Utf8NoBom.GetString(payload));
            Assert.Equal(IpcProtocol.CmdHello, NetTools.DecodeProtocol(message, out var p1, out _));
            Assert.Equal("10.0.0.1", p1);
        }
        listener.Stop();
    }

    [Fact]
    public async Task ReadExactlyFailsWhenStreamEndsEarly()
    {
        var (client, server, listener) = await ConnectAsync();
        using (server)
        {
            // Only 2 bytes are written before the client closes, so the stream ends short of the 4
            // requested. ReadExactlyAsync must report this by returning false rather than by
            // throwing.
            await client.GetStream().WriteAsync(new byte[2]);
            client.Dispose();

            Assert.False(await NetTools.ReadExactlyAsync(server.GetStream(), new byte[4], default));
        }
        listener.Stop();
    }

    /// <summary>
    /// The listener is returned so callers can stop it. Callers dispose the two clients themselves.
    /// </summary>
    private static async Task<(TcpClient Client, TcpClient Server, TcpListener Listener)> ConnectAsync()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var client = new TcpClient();
        await client.ConnectAsync(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        return (client, await listener.AcceptTcpClientAsync(), listener);
    }
}
