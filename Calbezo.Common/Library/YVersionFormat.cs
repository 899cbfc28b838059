namespace Calbezo.Common.Library;

/// <summary>
/// How many parts of a version are written: Major "1", Minor "1.2", Release "1.2.3", Revision "1.2.3.4".
/// </summary>
public enum YVersionFormat
{
    Major = 1,
    Minor = 2,
    Release = 3,
    Revision = 4,
}
