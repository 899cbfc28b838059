namespace Calbezo.Common.Library;

/// <summary>
/// Raised when a protected store cannot be opened: ErrorSource says why and ErrorLevel how many of
/// the given keys opened their layer.
/// </summary>
public class YSecurityErrorException : YException
{
    public enum SourceCode
    {
        /// <summary>
        /// A key does not open its layer, or fewer or more keys are given than the store has layers.
        /// </summary>
        DatabaseFile = 1,
        FilePasswordIncorrect = DatabaseFile,
        /// <summary>
        /// The file cannot be read.
        /// </summary>
        FileAccess = 2,
        /// <summary>
        /// Every layer opened but the content does not read back as the expected object.
        /// </summary>
        DataCorrupted = 3,
    }

    public YSecurityErrorException(string message, SourceCode errorSource, int errorLevel)
        : base(message, (int)errorSource)
    {
        ErrorSource = errorSource;
        ErrorLevel = errorLevel;
    }

    public SourceCode ErrorSource { get; }

    public int ErrorLevel { get; }
}
