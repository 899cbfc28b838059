using Newtonsoft.Json;

namespace Calbezo.Apps.PassKey.Database;

public class Service
{
    public string ServiceId { get; set; } = Guid.NewGuid().ToString("N");

    [JsonIgnore]
    public string UserId { get; set; } = string.Empty;

    public string ServiceName { get; set; } = string.Empty;

    public string ServiceUrl { get; set; } = string.Empty;

    public string ServiceNotes { get; set; } = string.Empty;

    public List<Account> Accounts { get; set; } = [];

    /// <summary>
    /// The name holds the service filter, and either the identifier filter is empty and the text
    /// filter is found in the service, or one of its accounts meets both filters. Empty filters
    /// match everything; case is ignored.
    /// </summary>
    public bool MeetFilterConditions(string serviceFilter, string identifierFilter, string textFilter) =>
        Account.Contains(serviceFilter, ServiceName)
        && (string.IsNullOrWhiteSpace(identifierFilter) && Account.Contains(textFilter, ServiceName, ServiceUrl, ServiceNotes)
            || Accounts.Any(x => x.MeetFilterConditions(identifierFilter, textFilter)));

    public override string ToString() => ServiceName;
}
