namespace Calbezo.Common.Library;

/// <summary>
/// Base of the Calbezo exceptions: a message with an error code, which Handle() writes to LogFile.
/// </summary>
public class YException : Exception
{
    /// <summary>
    /// The file Handle() appends to; nothing is written while it is empty.
    /// </summary>
    public static string LogFile { get; set; } = string.Empty;

    public YException(string message, int code = 0)
        : base(message)
    {
        HResult = code;
    }

    public void Handle() => ((Exception)this).Handle();
}

public static class YExceptionExtensions
{
    /// <summary>
    /// Appends the exception, with the time, to YException.LogFile.
    /// </summary>
    public static void Handle(this Exception exception)
    {
        if (YException.LogFile.IsNullOrWhiteSpace())
            return;
        try
        {
            File.AppendAllText(YException.LogFile, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {exception}{Environment.NewLine}");
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
    }
}
