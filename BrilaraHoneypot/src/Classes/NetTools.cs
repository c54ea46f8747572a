/*
 * Classifies IP strings, reduces an address to a /8, /16 or /24 block and tests an address against
 * a block or a single address. For IPC, EncodeProtocol joins three fields, SpiceString scrambles
 * the result and SendMessageAsync sends it behind a 4-byte big-endian length. DecodeProtocol
 * splits fields back out, UnspiceString calls Unscramble with the same token, and ReadExactlyAsync
 * fills a buffer completely.
 */
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brilara.Common.Core.Encryption;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Classes;

public static class NetTools
{
    private const string ScrambleToken = "{SCRAMBLE-TOKEN-PLACEHOLDER}";

    /// <summary>
    /// This encoding has no byte order mark preamble.
    /// </summary>
    public static Encoding Utf8NoBom { get; } = new UTF8Encoding(false);

    public static IpType IsIp(string? ip)
    {
        if (string.IsNullOrWhiteSpace(ip))
            return IpType.None;

        // Surrounding brackets are stripped, so "[::1]" classifies as IPv6.
        ip = ip.Trim().TrimStart('[').TrimEnd(']');

        if (IPAddress.TryParse(ip, out var parsed))
        {
            return parsed.AddressFamily switch
            {
                AddressFamily.InterNetwork => IpType.IPv4,
                AddressFamily.InterNetworkV6 => IpType.IPv6,
                _ => IpType.None
            };
        }

        return IpType.None;
    }

    public static bool IsValidRange(string? range)
    {
        if (string.IsNullOrWhiteSpace(range))
            return false;

        return IPNetwork.TryParse(range, out _);
    }

    public static string GetCidr(string address, CidrType suffix)
    {
        if (string.IsNullOrWhiteSpace(address))
        {
            throw new ArgumentNullException(nameof(address));
        }

        if (suffix == CidrType.None)
        {
            return string.Empty;
        }

        if (suffix == CidrType.Individual)
        {
            return address;
        }

        // Only a parsable IPv6 address takes this branch; any other text, parsable or not, is
        // handled as dotted tokens below.
        if (IPAddress.TryParse(address, out var parsed) && parsed.AddressFamily == AddressFamily.InterNetworkV6)
        {
            var prefix = suffix switch
            {
                CidrType.Subnet8 => 8,
                CidrType.Subnet16 => 16,
                CidrType.Subnet24 => 24,
                _ => throw new ArgumentException("Bad parameter.", nameof(suffix)),
            };
            var bytes = parsed.GetAddressBytes();
            // Bytes from index prefix/8 onward are zeroed, so 2001:db8::1 with Subnet16 keeps two
            // bytes and returns "2001::/16".
            Array.Clear(bytes, prefix / 8, bytes.Length - prefix / 8);
            return $"{new IPAddress(bytes)}/{prefix}";
        }

        var tokens = address.Split(GlobalConstants.IpSeparator);

        return suffix switch
        {
            CidrType.Subnet8 => $"{tokens[0]}.0.0.0/8",
            CidrType.Subnet16 => $"{tokens[0]}.{tokens[1]}.0.0/16",
            CidrType.Subnet24 => $"{tokens[0]}.{tokens[1]}.{tokens[2]}.0/24",
            _ => throw new ArgumentException("Bad parameter.", nameof(suffix)),
        };
    }

    public static bool IsInRange(IPAddress? ip, string? mask)
    {
        if (string.IsNullOrWhiteSpace(mask))
        {
            return false;
        }

        if (ip is null)
        {
            throw new ArgumentNullException(nameof(ip));
        }

        // With a prefix, the block address and the prefix length are parsed. A malformed block,
        // mixed address families or a length outside 0 to the address's bit count all return false
        // rather than throwing.
        if (mask.Contains(GlobalConstants.CidrSeparator, StringComparison.Ordinal))
        {
            var split = mask.Split(GlobalConstants.CidrSeparator);

            if (split.Length != 2)
            {
                return false;
            }

            if (!IPAddress.TryParse(split[0], out var maskIp))
            {
                return false;
            }

            if (!int.TryParse(split[1], CultureInfo.InvariantCulture, out var prefix))
            {
                return false;
            }

            if (ip.AddressFamily != maskIp.AddressFamily)
            {
                return false;
            }

            var ipBytes = ip.GetAddressBytes();
            var maskBytes = maskIp.GetAddressBytes();
            var addressBits = ipBytes.Length * 8;

            if (prefix < 0 || prefix > addressBits)
            {
                return false;
            }

            var octets = prefix / 8;
            var remains = prefix % 8;

            for (var i = 0; i < octets; i++)
            {
                if (ipBytes[i] != maskBytes[i])
                {
                    return false;
                }
            }

            // When remains is 0 the byte at index octets is never read, so a full-length prefix
            // stays inside the array.
            if (remains > 0)
            {
                var cuts = (byte)(255 << (8 - remains));
                if ((ipBytes[octets] & cuts) != (maskBytes[octets] & cuts))
                {
                    return false;
                }
            }

            return true;
        }

        if (!IPAddress.TryParse(mask, out var exactIp))
            return false;

        return ip.Equals(exactIp);
    }

    public static string DecodeProtocol(string encoded, out string? parameter1,
        out string? parameter2)
    {
        if (string.IsNullOrWhiteSpace(encoded))
        {
            parameter1 = null;
            parameter2 = null;
            return IpcProtocol.ErrorBadCommand;
        }

        // A message is accepted only when splitting yields exactly IpcProtocol.ProtocolLength
        // pieces; otherwise both outputs are null and ErrorBadProtocol is returned.
        var split = encoded.Split(IpcProtocol.Separator, StringSplitOptions.None);

        if (split.Length == IpcProtocol.ProtocolLength)
        {
            parameter1 = split[IpcProtocol.IndexParameter1];
            parameter2 = split[IpcProtocol.IndexParameter2];
            return split[IpcProtocol.IndexCommandResponse];
        }

        parameter1 = null;
        parameter2 = null;
        return IpcProtocol.ErrorBadProtocol;
    }

    public static string EncodeProtocol(string commandResponse, string? parameter1 = null,
        string? parameter2 = null)
    {
        // Blank fields are normalized: a missing command becomes ErrorBadCommand and
        // whitespace-only parameters become empty, so three fields are always joined.
        if (string.IsNullOrWhiteSpace(commandResponse))
            commandResponse = IpcProtocol.ErrorBadCommand;

        if (string.IsNullOrWhiteSpace(parameter1))
            parameter1 = string.Empty;

        if (string.IsNullOrWhiteSpace(parameter2))
            parameter2 = string.Empty;

        return string.Join(IpcProtocol.Separator, [commandResponse, parameter1, parameter2]);
    }

    public static string SpiceString(string s)
    {
        if (s is null)
        {
            throw new ArgumentNullException(nameof(s));
        }

        // The fixed ScrambleToken is passed as the second argument to CobScrambleX, and
        // UnspiceString passes the same token.
        return CobScrambleX.Scramble(s, ScrambleToken);
    }

    public static string UnspiceString(string s)
    {
        if (s is null)
        {
            throw new ArgumentNullException(nameof(s));
        }

        return CobScrambleX.Unscramble(s, ScrambleToken, out _);
    }

    public static async Task<bool> ReadExactlyAsync(NetworkStream stream,
        Memory<byte> buffer, CancellationToken token)
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }

        var total = 0;

        // A read may return fewer bytes than asked, so the loop resumes at the offset reached; an
        // empty buffer returns true at once.
        while (total < buffer.Length)
        {
            var read = await stream.ReadAsync(buffer[total..], token)
                .ConfigureAwait(false);
            // Zero means the stream ended, so false is returned with the bytes read so far left in
            // the buffer.
            if (read == 0)
            {
                return false;
            }
            total += read;
        }

        return true;
    }

    public static async Task SendMessageAsync(NetworkStream stream, string response,
        string? parameter1, string? parameter2, CancellationToken token)
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }

        if (string.IsNullOrWhiteSpace(response))
        {
            throw new ArgumentNullException(nameof(response));
        }

        var payload = SpiceString(EncodeProtocol(response, parameter1, parameter2));

        var header = new byte[4];
        var bytes = Utf8NoBom.GetBytes(payload);
        // The header holds the UTF-8 byte count, not the character count, in big-endian order; a
        // 5-byte payload gets 00 00 00 05 and a 9-byte send buffer.
        BinaryPrimitives.WriteInt32BigEndian(header, bytes.Length);

        var send = new byte[bytes.Length + 4];
        header.CopyTo(send, 0);
        bytes.CopyTo(send, 4);

        // Header and payload go out in one write, followed by a flush.
        await stream.WriteAsync(send, token).ConfigureAwait(false);
        await stream.FlushAsync(token).ConfigureAwait(false);
    }
}
