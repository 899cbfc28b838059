namespace Calbezo.Apps.PassKey.Database;

public class Log
{
    /// <summary>
    /// The time of the event, in ticks.
    /// </summary>
    public long LogId { get; set; }

    /// <summary>
    /// The id of the user, service or account the event is about.
    /// </summary>
    public string ItemId { get; set; } = string.Empty;

    public string LogMessage { get; set; } = string.Empty;

    public override string ToString() => $"{new DateTime(LogId):yyyy-MM-dd HH:mm:ss}  {LogMessage}";
}
