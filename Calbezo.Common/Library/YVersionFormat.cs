namespace Calbezo.Common.Library;

/// <summary>
/// How many parts of a version are written: Release "1.2.3", Revision "1.2.3.4".
/// </summary>
public enum YVersionFormat
{
    Release = 3,
    Revision = 4,
}
