/*
 * Base class and login tests for the password manager. Each test gets a fresh random username, so
 * its store file (the username hash plus .pku) and its logs don't clash with other tests. Every
 * window a test opens is listed and disposed in Dispose. The helpers work the private controls as
 * a user would: typing into the login box followed by Enter, filling the settings dialog and
 * pressing OK. They read the store back with the program's own keys: the username, then each
 * password slow-hashed with MainControl.GlobalTimeFactor.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;
using Xunit;

namespace Calbezo.Tests.PassKey;

/// <summary>
/// Helpers that use the PassKey windows as Program joins them: the login window is a MainControl
/// in a YWindow.
/// </summary>
[UI.NoUnexpectedDialog]
public abstract class PassKeyTest : IDisposable
{
    /// <summary>
    /// Eight hex characters from a new GUID make the name unique per test instance.
    /// </summary>
    protected readonly string Username = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);

    protected PassKeyTest()
    {
        // The store folder, which MainControl makes when the program starts.
        _ = UI.Home;
        Directory.CreateDirectory(MainControl.DatabaseDirectory);
    }

    private readonly List<Form> _windows = [];

    public virtual void Dispose()
    {
        foreach (var window in _windows)
            window.Dispose();
        // The program has one services window; each test makes its own, so their hot key handlers go.
        typeof(YHotKeyManager).GetField(nameof(YHotKeyManager.HotKeyPressed), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)!.SetValue(null, null);
    }

    protected MainControl StartLogin(params string[] args)
    {
        var login = new MainControl(args);
        var window = YWindow.FromControl(login);
        // Tracked so that Dispose closes the window even when the test fails.
        _windows.Add(window);
        window.Show();
        return login;
    }

    /// <summary>
    /// Fills the new user dialog (or the edit dialog of a user) and presses OK.
    /// </summary>
    protected static UserSettingsControl Settings(string username, string[] passwords, int logoutTimeout = 0, UserServicesControl? parent = null, User? user = null)
    {
        // A null parent and user mean the new user dialog; the ! only silences nullable warnings.
        var settings = new UserSettingsControl(parent!, user!);
        YWindow.FromControl(settings).Show();
        // Editing keeps the user's existing name, so the username box is filled only for a new
        // user.
        if (user == null)
            UI.Field<TextBox>(settings, "_username_TB").Text = username;
        var rows = UI.Field<Calbezo.Apps.PassKey.Controls.PasswordContainerControl>(settings, "_passwords_PC");
        // Rows are added until there are enough but never removed, so passing fewer passwords than
        // the dialog shows leaves the extra rows as they were.
        while (rows.Passwords.Count < passwords.Length)
            rows.Add();
        for (var i = 0; i < passwords.Length; i++)
            rows.Passwords[i].Password = passwords[i];
        // Typed, as a user would: the box shows the number before it takes it as its value.
        UI.Field<NumericUpDown>(settings, "_logoutTimeout_NUD").Text = logoutTimeout.ToString();
        UI.Field<Button>(settings, "_ok_B").PerformClick();
        return settings;
    }

    protected void CreateUser(params string[] passwords) =>
        Assert.Equal(DialogResult.OK, Settings(Username, passwords).Window.DialogResult);

    protected static void Type(MainControl login, string text, Keys key = Keys.Enter)
    {
        var box = UI.Field<YPrivateTextBox>(login, "_private_PTB");
        box.Text = text;
        UI.Raise(box, "OnKeyUp", new KeyEventArgs(key));
    }

    protected static string Prompt(MainControl login) => UI.Field<Label>(login, "_private_L").Text;

    protected UserServicesControl LogIn(MainControl login, params string[] passwords)
    {
        // With a username argument the window starts at the password step, so the username is
        // typed only when it is asked for.
        if (Prompt(login) == "Username :")
            Type(login, Username);
        foreach (var password in passwords)
            Type(login, password);
        // A successful login hides the login window and shows the services window, which is then
        // tracked for disposal.
        Assert.False(login.Window.Visible);
        Assert.True(login.UserControl.Window.Visible);
        _windows.Add(login.UserControl.Window);
        return login.UserControl;
    }

    /// <summary>
    /// Key order matters: the username opens the outer layer, then each slow-hashed password
    /// follows in the order the passwords were set.
    /// </summary>
    protected User LoadUser(params string[] passwords) =>
        YDatabase.Load<User>(Path.Combine(MainControl.DatabaseDirectory, Username.GetCalbezoHash() + ".pku"),
            new[] { Username }.Concat(passwords.Select(x => x.GetSlowCalbezoHash(MainControl.GlobalTimeFactor))).ToArray());

    /// <summary>
    /// Both arguments come from the username hash alone, so the logs open without any password.
    /// </summary>
    protected UserLogs LoadLogs() =>
        UserLogs.Load(Username.GetCalbezoHash(), Username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor));
}

/// <summary>
/// The login window, new user, log in and out, user settings and the small dialogs.
/// </summary>
public class LoginTests : PassKeyTest
{
    [Fact]
    public void StartsAtTheUsernameStepOrAtThePasswordStepWithAUsernameArgument()
    {
        Assert.Equal("Username :", Prompt(StartLogin()));
        CreateUser("first");
        var login = StartLogin(Username);
        Assert.Equal("Password :", Prompt(login));
        LogIn(login, "first");
    }

    [Fact]
    public void ThePasswordBoxShowsItsFifthAndLastCharactersOnlyWhileTheEyeIsHeld()
    {
        var login = StartLogin(Username);
        var box = UI.Field<YPrivateTextBox>(login, "_private_PTB");
        var eye = UI.Field<Label>(box, "_eye");
        box.Text = "abcdefg";
        Assert.Equal("◉", eye.Text);
        UI.Raise(eye, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        // Of "abcdefg", the eye reveals e, the fifth character, and g, the last.
        Assert.Equal("eg", eye.Text);
        UI.Raise(eye, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        Assert.Equal("◉", eye.Text);
    }

    [Fact]
    public void NewUserIsSavedEncryptedUnderRawAndAnEmptyUsernameIsRefused()
    {
        // An all-space username is refused before anything is saved.
        var alerts = UI.Answer(() => Settings("  ", ["a"]), "OK");
        Assert.Equal(["Error: Username cannot be empty."], alerts);

        CreateUser("first", "second");
        var user = LoadUser("first", "second");
        Assert.Equal(Username, user.Username);
        // Creating the user writes exactly one log entry.
        Assert.Equal(["New user added"], LoadLogs().Logs.Select(x => x.LogMessage));
        Assert.Equal(["Error: Username '" + Username + "' already exists."], UI.Answer(() => Settings(Username, ["x"]), "OK"));
    }

    [Fact]
    public void LogInWithThePasswordsInOrderAfterRefusedAndResetAttempts()
    {
        CreateUser("first", "second");
        var login = StartLogin();

        Type(login, Username);
        Assert.Equal("Password :", Prompt(login));
        // Entering only the second password and then Escape returns to the username step and logs
        // the refused one-password attempt.
        Type(login, "second");
        Type(login, "", Keys.Escape);
        Assert.Equal("Username :", Prompt(login));
        Assert.Equal("Attempt to login unsuccessfully with 1 passwords", LoadLogs().Logs.Last().LogMessage);

        // The first password alone opens one layer of two: still refused.
        Type(login, Username);
        Type(login, "first");
        Assert.True(login.Window.Visible);
        var services = LogIn(login, "second");
        Assert.EndsWith("Username : " + Username, services.Text);
        Assert.Equal("Attempt to login successfully", LoadLogs().Logs.Last().LogMessage);
    }

    [Fact]
    public void AStoreThatOpensButHoldsNoUserIsReportedCorrupted()
    {
        CreateUser("first");
        var store = Path.Combine(MainControl.DatabaseDirectory, Username.GetCalbezoHash() + ".pku");
        // Overwrites the store with a JSON string under the user's real keys, so every layer opens
        // but the content is not a User.
        YDatabase.Save(store, "not a user", [Username, "first".GetSlowCalbezoHash(MainControl.GlobalTimeFactor)]);
        var login = StartLogin(Username);

        var alerts = UI.Answer(() => Type(login, "first"), "OK");
        Assert.StartsWith("Error: Database file corrupted.", alerts.Single());
        // The error leaves the login window up.
        Assert.True(login.Window.Visible);
    }

    [Fact]
    public void LogOutReturnsToTheLoginWindowAndATimeoutOfZeroNeverLogsOut()
    {
        CreateUser("first");
        var login = StartLogin();
        var services = LogIn(login, "first");

        // A LogoutTimeout of 0, the default that Settings passes, must not log out when the timer
        // check runs.
        UI.Call(services, "_checkLogoutTimeout");
        Assert.True(services.Window.Visible);

        services.TryToLogout();
        Assert.False(services.Window.Visible);
        Assert.True(login.Window.Visible);
        Assert.Equal("Username :", Prompt(login));
        Assert.Equal("Logged out", LoadLogs().Logs.Last().LogMessage);
    }

    [Fact]
    public void EditUserChangesSettingsAndPasswordsThatOpenTheStoreAfterARestart()
    {
        // Two identical passwords are two keys, each asked for.
        CreateUser("first", "first");
        var login = StartLogin(Username);
        Type(login, "first");
        Assert.True(login.Window.Visible);
        var services = LogIn(login, "first");
        var user = UI.Field<User>(services, "_selectedUser");

        // Edits the open user to the passwords first and changed with a logout timeout of 7, which
        // rewrites the store under the new keys.
        Settings(Username, ["first", "changed"], 7, services, user);

        var reloaded = LoadUser("first", "changed");
        Assert.Equal(7, reloaded.LogoutTimeout);
        Assert.Contains("Passwords changed", LoadLogs().Logs.Select(x => x.LogMessage));
        LogIn(StartLogin(), "first", "changed");
    }

    [Fact]
    public void DeleteUserNeedsTwoConfirmationsThenRemovesTheStore()
    {
        CreateUser("first");
        var services = LogIn(StartLogin(), "first");
        var user = UI.Field<User>(services, "_selectedUser");
        var store = Path.Combine(MainControl.DatabaseDirectory, Username.GetCalbezoHash() + ".pku");

        var settings = new UserSettingsControl(services, user);
        YWindow.FromControl(settings).Show();
        var delete = UI.Field<Button>(settings, "_deleteUser_B");
        // Answering Yes then No to the two confirmations keeps the store file.
        UI.Answer(delete.PerformClick, "Yes", "No");
        Assert.True(File.Exists(store));

        UI.Answer(delete.PerformClick, "Yes", "Yes");
        Assert.False(File.Exists(store));
        Assert.False(services.Window.Visible);
    }

    [Fact]
    public void GeneratedPasswordsShowInTheLoginWindowAndFillTheServicesPasswordBox()
    {
        Assert.Single(UI.Answer(UI.Field<ToolStripMenuItem>(StartLogin(), "generateRandomPasswordToolStripMenuItem").PerformClick, "Close"));

        CreateUser("first");
        var services = LogIn(StartLogin(), "first");
        UI.Answer(() => UI.Call(services, "_generateRandomPasswordToolStripMenuItem_Click", null, EventArgs.Empty), "Use");
        // 20 is the generator's default length, so Use filled the box with an untouched generated
        // password.
        Assert.Equal(20, UI.Field<YPrivateTextBox>(services, "_password_PTB").Text.Length);
    }

    [Fact]
    public void AboutDialogOpensFromTheLoginWindow() =>
        Assert.Single(UI.Answer(UI.Field<ToolStripMenuItem>(StartLogin(), "aboutToolStripMenuItem").PerformClick, "OK"));
}
