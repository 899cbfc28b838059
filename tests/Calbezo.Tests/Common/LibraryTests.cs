using Calbezo.Common.Library;
using Xunit;

namespace Calbezo.Tests.Common;

/// <summary>
/// The rules of the shared library that the PassKey store and forms rest on.
/// </summary>
public class LibraryTests
{
    private record Sample(string Name, List<int> Values);

    private static readonly string[] _keys = ["alice", "h1", "h2"];

    private static string _saved()
    {
        var file = Path.Combine(UI.Home, Guid.NewGuid().ToString("N") + ".db");
        YDatabase.Save(file, new Sample("x", [1, 2]), _keys);
        return file;
    }

    private static YSecurityErrorException _refused(string file, params string[] keys) =>
        Assert.Throws<YSecurityErrorException>(() => YDatabase.Load<Sample>(file, keys));

    [Fact]
    public void AStoreOpensWithItsKeysInOrder()
    {
        var loaded = YDatabase.Load<Sample>(_saved(), _keys);
        Assert.Equal("x", loaded.Name);
        Assert.Equal([1, 2], loaded.Values);
    }

    [Fact]
    public void FewerMoreOrWrongKeysAreRefusedWithTheNumberThatOpened()
    {
        var file = _saved();
        var fewer = _refused(file, "alice", "h1");
        var wrong = _refused(file, "alice", "h2", "h1");
        var more = _refused(file, "alice", "h1", "h2", "h3");
        var first = _refused(file, "bob", "h1", "h2");

        Assert.Equal(YSecurityErrorException.SourceCode.DatabaseFile, fewer.ErrorSource);
        Assert.Equal(YSecurityErrorException.SourceCode.FilePasswordIncorrect, wrong.ErrorSource);
        Assert.Equal([2, 1, 3, 0], new[] { fewer, wrong, more, first }.Select(x => x.ErrorLevel));
    }

    [Fact]
    public void UnreadableOrForeignContentIsAnotherError()
    {
        var missing = _refused(Path.Combine(UI.Home, "missing.db"), _keys);
        Assert.Equal(YSecurityErrorException.SourceCode.FileAccess, missing.ErrorSource);

        var file = Path.Combine(UI.Home, "text.db");
        YDatabase.Save(file, "not a sample", ["k"]);
        Assert.Equal(YSecurityErrorException.SourceCode.DataCorrupted, _refused(file, "k").ErrorSource);
    }

    [Fact]
    public void HashesAreStableDistinctAndFileNameSafe()
    {
        string[] hashes = ["alice".GetCalbezoHash(), "alice".GetSlowCalbezoHash(2), "alice".GetSlowCalbezoHash(3), "bob".GetSlowCalbezoHash(2)];
        Assert.Equal(hashes[0], YSecurity.GetCalbezoHash("alice"));
        Assert.Equal(hashes[1], YSecurity.GetSlowCalbezoHash("alice", 2));
        Assert.Equal(hashes.Length, hashes.Distinct().Count());
        Assert.All(hashes, x => Assert.Matches("^[0-9a-f]{64}$", x));
    }

    [Fact]
    public void LockerStaysLockedUntilEveryLockIsUndone()
    {
        var locker = new YLocker();
        locker.Lock();
        locker.Lock();
        locker.Unlock();
        Assert.True(locker.IsLocked);
        locker.Unlock();
        Assert.False(locker.IsLocked);
        locker.Unlock();
        locker.Lock();
        Assert.True(locker.IsLocked);
    }

    [Fact]
    public void CheckNullReturnsTheValueAndNamesWhatIsNull()
    {
        string? missing = null;
        Assert.Equal("x", "x".CheckNull());
        Assert.Contains("'missing'", Assert.Throws<YNullReferenceException>(() => missing.CheckNull()).Message);
        Assert.Contains("'user'", Assert.Throws<YNullReferenceException>(() => YNullReferenceException.CheckNull(missing, "user")).Message);
    }
}
