// Stand-in for the maker's common library (Brilara.Common.Core.Encryption), which is not available
// here: a small reversible, token-keyed scramble with only the members that NetTools calls.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Brilara.Common.Core.Encryption;

public static class CobScrambleX
{
    private static readonly UTF8Encoding StrictUtf8 = new(false, true);

    /// <summary>
    /// UTF-8 bytes XORed with a key stream from the token's hash, then a check byte, as Base64.
    /// </summary>
    public static string Scramble(string s, string token)
    {
        var key = SHA256.HashData(StrictUtf8.GetBytes(token));
        var bytes = StrictUtf8.GetBytes(s);
        var scrambled = new byte[bytes.Length + 1];
        scrambled[^1] = Check(bytes, key);
        Xor(bytes, scrambled.AsSpan(0, bytes.Length), key);
        return Convert.ToBase64String(scrambled);
    }

    public static string Unscramble(string s, string token, out bool success)
    {
        success = false;
        var key = SHA256.HashData(StrictUtf8.GetBytes(token));
        var scrambled = new byte[s.Length];

        if (!Convert.TryFromBase64String(s, scrambled, out var length) || length == 0)
        {
            return string.Empty;
        }

        var bytes = new byte[length - 1];
        Xor(scrambled, bytes, key);

        if (Check(bytes, key) != scrambled[length - 1])
        {
            return string.Empty;
        }

        try
        {
            var text = StrictUtf8.GetString(bytes);
            success = true;
            return text;
        }
        catch (DecoderFallbackException)
        {
            return string.Empty;
        }
    }

    private static void Xor(ReadOnlySpan<byte> input, Span<byte> output, byte[] key)
    {
        for (var i = 0; i < output.Length; i++)
        {
            output[i] = (byte)(input[i] ^ key[i % key.Length] ^ i);
        }
    }

    private static byte Check(ReadOnlySpan<byte> bytes, byte[] key)
    {
        var check = key[0];

        foreach (var b in bytes)
        {
            check = (byte)((check * 31) ^ b);
        }

        return check;
    }
}
