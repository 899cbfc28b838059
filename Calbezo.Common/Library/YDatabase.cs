/*
 * Save and Load must be given the same keys in the same order. Save puts a payload marker 0 before
 * the JSON, encrypts it with each key, and puts an inner-layer marker 1 before every layer except
 * the outermost. Load decrypts with each key in turn, reads the marker and stops at the payload.
 * Every failure surfaces as a YSecurityErrorException carrying a source code and the number of
 * layers opened.
 */
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Calbezo.Common.Library;

/// <summary>
/// Stores an object as JSON encrypted in one layer per key: Save wraps it with the last key first,
/// so Load peels the layers with the keys in their given order. Each layer is AES-256-CBC with an
/// HMAC-SHA256 over it, both keyed from the key's text.
/// </summary>
public static class YDatabase
{
    private const byte _innerLayer = 1, _payload = 0;

    public static void Save<T>(string file, T value, string[] keys)
    {
        if (keys.CheckNull().Length == 0)
            throw new ArgumentException("At least one key is needed.", nameof(keys));
        var data = new[] { _payload }.Concat(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value))).ToArray();
        // With keys [u, p], [0]+JSON is encrypted with p, prefixed with 1, then encrypted with u.
        // Load opens u, sees 1 and drops it, then opens p and sees 0.
        for (var i = keys.Length - 1; i >= 0; i--)
        {
            data = _encrypt(data, keys[i]);
            if (i > 0)
                data = new[] { _innerLayer }.Concat(data).ToArray();
        }
        File.WriteAllBytes(file, data);
    }

    public static T Load<T>(string file, string[] keys)
    {
        byte[] data;
        try
        {
            data = File.ReadAllBytes(file);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            throw new YSecurityErrorException(exception.Message, YSecurityErrorException.SourceCode.FileAccess, 0);
        }

        var opened = 0;
        var payload = false;
        foreach (var key in keys.CheckNull())
        {
            data = _decrypt(data, key)
                ?? throw new YSecurityErrorException("A key does not open the database.", YSecurityErrorException.SourceCode.DatabaseFile, opened);
            opened++;
            if (payload = data[0] == _payload)
                break;
            data = data.Skip(1).ToArray();
        }
        // Too few keys leave payload false. Too many stop at the payload with opened below
        // keys.Length. Either way the whole key list is refused.
        if (opened != keys.Length || !payload)
            throw new YSecurityErrorException("The keys do not match the database's layers.", YSecurityErrorException.SourceCode.DatabaseFile, opened);

        try
        {
            // Starts at offset 1 to skip the payload marker. JSON that reads as null is turned
            // into a JsonException, so it too reports DataCorrupted.
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data, 1, data.Length - 1))
                ?? throw new JsonException("The database holds no object.");
        }
        catch (JsonException exception)
        {
            throw new YSecurityErrorException(exception.Message, YSecurityErrorException.SourceCode.DataCorrupted, opened);
        }
    }

    /// <summary>
    /// The two prefixes give the cipher key and the MAC key different hash inputs from the same key
    /// text.
    /// </summary>
    private static (byte[] Cipher, byte[] Mac) _keys(string key) =>
        (YSecurity.SHA256Hash(Encoding.UTF8.GetBytes("cipher:" + key)), YSecurity.SHA256Hash(Encoding.UTF8.GetBytes("mac:" + key)));

    private static byte[] _encrypt(byte[] data, string key)
    {
        var (cipherKey, macKey) = _keys(key);
        using var aes = Aes.Create();
        aes.Key = cipherKey;
        aes.GenerateIV();
        using var encryptor = aes.CreateEncryptor();
        // A fresh random IV is stored in front of the ciphertext. The HMAC is computed over the IV
        // and ciphertext together and appended last.
        var body = aes.IV.Concat(encryptor.TransformFinalBlock(data, 0, data.Length)).ToArray();
        using var hmac = new HMACSHA256(macKey);
        return body.Concat(hmac.ComputeHash(body)).ToArray();
    }

    /// <summary>
    /// The layer's content, or null when the key does not open it.
    /// </summary>
    private static byte[]? _decrypt(byte[] data, string key)
    {
        var (cipherKey, macKey) = _keys(key);
        // The smallest valid layer is a 16-byte IV, one 16-byte AES block and a 32-byte HMAC, 64
        // bytes in all.
        if (data.Length < 16 + 16 + 32)
            return null;
        var body = data.Take(data.Length - 32).ToArray();
        using var hmac = new HMACSHA256(macKey);
        // The MAC is checked before decrypting, so a wrong key normally yields null here rather
        // than a padding error.
        if (!hmac.ComputeHash(body).SequenceEqual(data.Skip(body.Length)))
            return null;
        using var aes = Aes.Create();
        aes.Key = cipherKey;
        aes.IV = body.Take(16).ToArray();
        using var decryptor = aes.CreateDecryptor();
        var content = decryptor.TransformFinalBlock(body, 16, body.Length - 16);
        return content.Length == 0 ? null : content;
    }
}
