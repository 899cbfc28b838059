using Calbezo.Apps.PassKey.Forms;
using Calbezo.Common.Library;
using Newtonsoft.Json;

namespace Calbezo.Apps.PassKey.Database;

/// <summary>
/// The events logged for a user, saved encrypted in raw/&lt;Name&gt;.pkl under Password. A session
/// starts when the logs are made or loaded; the GetCurrent... calls look only at its logs.
/// </summary>
public class UserLogs
{
    private readonly long _sessionStart = DateTime.Now.Ticks;

    public UserLogs(string name, string password)
    {
        Name = name;
        Password = password;
    }

    [JsonIgnore]
    public string Name { get; private set; }

    [JsonIgnore]
    public string Password { get; set; }

    public List<Log> Logs { get; set; } = [];

    public static UserLogs Load(string name, string password)
    {
        var logs = YDatabase.Load<UserLogs>(_file(name), [password]);
        logs.Name = name;
        logs.Password = password;
        return logs;
    }

    public void Save() => YDatabase.Save(_file(Name), this, [Password]);

    /// <summary>
    /// Records the message about the user, service or account with this id, and saves.
    /// </summary>
    public void AddLog(string id, string message)
    {
        Logs.Add(new Log { LogId = DateTime.Now.Ticks, ItemId = id, LogMessage = message });
        Save();
    }

    public Log? GetCurrentLoginLog(string id) => _getCurrentLog(id, "Attempt to login");

    public Log? GetCurrentLoginTimeoutLog(string id) => _getCurrentLog(id, "Login timeout reached");

    public Log? GetCurrentMigrationLog(string id) => _getCurrentLog(id, "Attempt to migrate database", "Database migrated");

    private Log? _getCurrentLog(string id, params string[] kinds) =>
        Logs.LastOrDefault(x => x.ItemId == id && x.LogId >= _sessionStart && kinds.Any(x.LogMessage.StartsWith));

    private static string _file(string name) => Path.Combine(MainControl.DatabaseDirectory, name + ".pkl");
}
