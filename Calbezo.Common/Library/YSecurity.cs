using System.Security.Cryptography;
using System.Text;

namespace Calbezo.Common.Library;

/// <summary>
/// The Calbezo hashes: a fast one that names files, and a slow one that stretches a key.
/// </summary>
public static class YSecurity
{
    /// <summary>
    /// SHA-256 of the UTF-8 text, as 64 lowercase hexadecimal characters, safe in a file name.
    /// </summary>
    public static string GetCalbezoHash(this string value) =>
        _toHex(SHA256Hash(Encoding.UTF8.GetBytes(value.CheckNull())));

    /// <summary>
    /// PBKDF2-SHA256 of the text with a salt taken from its fast hash, so the same text always gives
    /// the same hash; each step of the time factor doubles the work (2^(timeFactor + 8) rounds).
    /// </summary>
    public static string GetSlowCalbezoHash(this string value, byte timeFactor)
    {
        var salt = SHA256Hash(Encoding.UTF8.GetBytes("Calbezo" + value.CheckNull()));
        using var pbkdf2 = new Rfc2898DeriveBytes(value, salt, 1 << Math.Min(timeFactor + 8, 30), HashAlgorithmName.SHA256);
        return _toHex(pbkdf2.GetBytes(32));
    }

    internal static byte[] SHA256Hash(byte[] data)
    {
        using var sha = SHA256.Create();
        return sha.ComputeHash(data);
    }

    private static string _toHex(byte[] bytes) =>
        string.Concat(bytes.Select(x => x.ToString("x2")));
}
