using Newtonsoft.Json;

namespace Calbezo.Apps.PassKey.Database;

public class Account
{
    public string AccountId { get; set; } = Guid.NewGuid().ToString("N");

    [JsonIgnore]
    public string ServiceId { get; set; } = string.Empty;

    public string Label { get; set; } = string.Empty;

    public string Username { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string PhoneNumber { get; set; } = string.Empty;

    public string SecondaryMail { get; set; } = string.Empty;

    public string Notes { get; set; } = string.Empty;

    /// <summary>
    /// Ticks of the password's last update, the start of its expiry reminder; 0 sets no reminder.
    /// </summary>
    public long LastUpdateTick { get; set; }

    [JsonIgnore]
    public DateTime LastUpdate
    {
        get => new(LastUpdateTick);
        set => LastUpdateTick = value.Ticks;
    }

    /// <summary>
    /// The identifier filter is found in the username, phone number or secondary mail, and the
    /// text filter in the label or notes. Empty filters match everything; case is ignored.
    /// </summary>
    public bool MeetFilterConditions(string identifierFilter, string textFilter) =>
        Contains(identifierFilter, Username, PhoneNumber, SecondaryMail)
        && Contains(textFilter, Label, Notes);

    internal static bool Contains(string filter, params string[] values) =>
        string.IsNullOrWhiteSpace(filter)
        || values.Any(x => x?.IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);

    public override string ToString() =>
        string.IsNullOrWhiteSpace(Label) ? Username : $"{Label} ({Username})";
}
