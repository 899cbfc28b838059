using Calbezo.Apps.PassKey.Forms;
using Calbezo.Common.Library;
using Newtonsoft.Json;

namespace Calbezo.Apps.PassKey.Database;

/// <summary>
/// A PassKey user and everything stored for it, saved encrypted in raw/&lt;username hash&gt;.pku
/// with HashedPasswords (the username, then the slow hash of each password in rank order) as keys.
/// </summary>
public class User
{
    public string[] HashedPasswords { get; set; } = [];

    /// <summary>
    /// The typed passwords, set after loading and never stored.
    /// </summary>
    [JsonIgnore]
    public string[] Passwords { get; set; } = [];

    [JsonIgnore]
    public string Username => HashedPasswords.FirstOrDefault() ?? string.Empty;

    /// <summary>
    /// The username hash, which also names the user's files and logs.
    /// </summary>
    [JsonIgnore]
    public string UserId => Username.GetCalbezoHash();

    [JsonIgnore]
    public UserLogs? UserLogs { get; set; }

    public List<Service> Services { get; set; } = [];

    /// <summary>
    /// Months before an account's password counts as expired; 0 turns the check off.
    /// </summary>
    public int PasswordsTimeout { get; set; }

    /// <summary>
    /// Idle minutes before logging out; 0 turns it off.
    /// </summary>
    public int LogoutTimeout { get; set; }

    /// <summary>
    /// Seconds before a copied password is cleared from the clipboard; 0 turns it off.
    /// </summary>
    public int CleaningClipboardTimeout { get; set; }

    /// <summary>
    /// Milliseconds a QR code stays shown; 0 turns the feature off.
    /// </summary>
    public int QrCodeDuration { get; set; }

    /// <summary>
    /// Writes the user's store, and its logs when it has them.
    /// </summary>
    public void Save()
    {
        YDatabase.Save(Path.Combine(MainControl.DatabaseDirectory, UserId + ".pku"), this, HashedPasswords);
        UserLogs?.Save();
    }
}
