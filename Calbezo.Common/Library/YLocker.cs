namespace Calbezo.Common.Library;

/// <summary>
/// A nesting lock flag: locked until every Lock has had its Unlock.
/// </summary>
public class YLocker
{
    private int _count;

    public bool IsLocked => _count > 0;

    public void Lock() => _count++;

    public void Unlock() => _count = Math.Max(0, _count - 1);
}
