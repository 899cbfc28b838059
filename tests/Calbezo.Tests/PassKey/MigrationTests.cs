/*
 * Drives the migration tool through its private text box: pick the first old version, type the
 * username, then each password followed by Enter. The old store is keyed by the username and the
 * plain passwords. After a migration it must open with the slow-hashed keys that LoadUser and the
 * login window use, and the old log entry must carry over.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Apps.PassKey.src.Forms;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;
using Xunit;

namespace Calbezo.Tests.PassKey;

/// <summary>
/// The database migration tool, as "--migrate" opens it before the login window.
/// </summary>
public class MigrationTests : PassKeyTest
{
    /// <summary>
    /// A v1.5.X store: keyed by the username and the plain passwords, its logs by the username hash.
    /// </summary>
    private void _makeOldStore(params string[] passwords)
    {
        // Passwords are kept and used as keys in plain text here, unlike LoadUser, which
        // slow-hashes them.
        var user = new User { HashedPasswords = [Username, .. passwords] };
        user.Services.Add(new Service { ServiceName = "Mail", Accounts = [new Account { Username = "me", Password = "p" }] });
        YDatabase.Save(Path.Combine(MainControl.DatabaseDirectory, Username.GetCalbezoHash() + ".pku"), user, [Username, .. passwords]);
        // Both constructor arguments are the username hash. The old entry lets the tests check
        // that logs survive the migration.
        var logs = new UserLogs(Username.GetCalbezoHash(), Username.GetCalbezoHash());
        logs.AddLog(Username.GetCalbezoHash(), "Old event");
    }

    private static DatabaseMigrationToolControl _startTool()
    {
        var tool = new DatabaseMigrationToolControl();
        YWindow.FromControl(tool).Show();
        UI.Field<ComboBox>(tool, "_oldVersion_CB").SelectedIndex = 0;
        return tool;
    }

    private static List<string> _type(DatabaseMigrationToolControl tool, string text, params string[] answers)
    {
        var box = UI.Field<YPrivateTextBox>(tool, "_private_PTB");
        box.Text = text;
        return UI.Answer(() => UI.Raise(box, "OnKeyUp", new KeyEventArgs(Keys.Enter)), answers);
    }

    [Fact]
    public void AnOldStoreIsMigratedAndThenOpensThroughTheLogin()
    {
        _makeOldStore("first", "second");
        var tool = _startTool();
        _type(tool, Username);
        _type(tool, "first");
        // The second password completes the entry, and exactly one success message is expected.
        var done = _type(tool, "second", "OK");

        Assert.StartsWith("Database migrated successfully: Database migrated from v1.5.X to ", done.Single());
        var services = LogIn(StartLogin(), "first", "second");
        Assert.Equal("Mail", UI.Field<User>(services, "_selectedUser").Services.Single().ServiceName);
        Assert.Contains("Old event", LoadLogs().Logs.Select(x => x.LogMessage));
    }

    [Fact]
    public void AWrongPasswordIsRefusedAndLoggedAndEscapeLetsTheUserTryAgain()
    {
        _makeOldStore("first");
        var tool = _startTool();
        _type(tool, Username);
        // A wrong password raises no dialog and leaves the old store as it was, so the new keys
        // still fail.
        Assert.Empty(_type(tool, "wrong"));

        Assert.Equal("Attempt to migrate database with 1 passwords", LoadLogs().Logs.Last().LogMessage);
        Assert.Throws<YSecurityErrorException>(() => LoadUser("first"));

        // Escape, then the username and the right password: the logs saved by the attempt open again.
        UI.Raise(UI.Field<YPrivateTextBox>(tool, "_private_PTB"), "OnKeyUp", new KeyEventArgs(Keys.Escape));
        _type(tool, Username);
        _type(tool, "first", "OK");
        // The old event stays first, followed by the failed attempt, so the retry keeps what the
        // failed attempt saved.
        Assert.Equal(["Old event", "Attempt to migrate database unsuccessfully with 1 passwords"], LoadLogs().Logs.Take(2).Select(x => x.LogMessage));
        LoadUser("first");
    }
}
