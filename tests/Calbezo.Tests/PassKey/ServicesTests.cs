/*
 * Tests the services window of a logged-in user: adding, editing, deleting and filtering services
 * and accounts, unsaved-change prompts, clipboard clearing, URL opening, QR codes, hot keys,
 * warnings, the log view and the idle logout. Each test starts logged in as a new user whose
 * single password is first. Results are checked by reloading the store with LoadUser and the logs
 * with LoadLogs, not only through the window. _user is the window's _selectedUser, so a timeout
 * set on it takes effect without a save.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Common.Forms;
using Xunit;

namespace Calbezo.Tests.PassKey;

/// <summary>
/// The services window of a logged-in user, as MainControl opens it.
/// </summary>
public class ServicesTests : PassKeyTest
{
    private readonly MainControl _login;
    private readonly UserServicesControl _services;

    public ServicesTests()
    {
        // Runs before every test, so each test starts with a fresh store and an open services
        // window.
        CreateUser("first");
        _login = StartLogin();
        _services = LogIn(_login, "first");
    }

    private User _user => UI.Field<User>(_services, "_selectedUser");

    private T _field<T>(string name) => UI.Field<T>(_services, name);

    private void _set(string box, string text) => _field<Control>(box).Text = text;

    private List<string> _save(params string[] answers) => UI.Answer(_field<ToolStripMenuItem>("saveToolStripMenuItem").PerformClick, answers.Length == 0 ? ["OK"] : answers);

    /// <summary>
    /// Skip(1) leaves out each list's first item; the expected arrays below name only the entries
    /// after it.
    /// </summary>
    private string[] _listed(string list) => _field<ListBox>(list).Items.Cast<object>().Skip(1).Select(x => x.ToString()!).ToArray();

    /// <summary>
    /// IndexOf gives -1 for text not in the list, and a SelectedIndex of -1 clears the selection.
    /// </summary>
    private void _select(string list, string item, params string[] answers) =>
        UI.Answer(() => _field<ListBox>(list).SelectedIndex = _field<ListBox>(list).Items.Cast<object>().Select(x => x.ToString()).ToList().IndexOf(item), answers);

    private void _addService(string name, string username, string password, string label = "")
    {
        _select("_services_LB", "+ New Service");
        _set("_serviceName_TB", name);
        // The URL is built from the lowercased name, which the later URL assertions expect.
        _set("_serviceUrl_TB", "https://" + name.ToLower() + ".example.org");
        _set("_accountLabel_TB", label);
        _set("_username_TB", username);
        _set("_password_PTB", password);
        _save();
    }

    private void _addAccount(string label, string username, string password)
    {
        _select("_accounts_LB", "+ New Account");
        _set("_accountLabel_TB", label);
        _set("_username_TB", username);
        _set("_password_PTB", password);
        _save();
    }

    private string[] _logs() => LoadLogs().Logs.Select(x => x.LogMessage).ToArray();

    [Fact]
    public void ServicesAndAccountsAreAddedEditedAndKeptAfterLoggingInAgain()
    {
        _field<CheckBox>("_remind_CKB").Checked = true;
        _addService("Mail", "me@example.org", "pass-1", "Work");
        Assert.Equal(["Mail"], _listed("_services_LB"));
        // Accounts are listed as the label followed by the username in parentheses.
        Assert.Equal(["Work (me@example.org)"], _listed("_accounts_LB"));

        _set("_serviceNotes_TB", "the mail");
        _set("_password_PTB", "pass-2");
        _set("_phoneNumber_TB", "+33 1");
        _save();
        // A reminder turned off, saved, then on again is set again.
        _field<CheckBox>("_remind_CKB").Checked = false;
        _save();
        _field<CheckBox>("_remind_CKB").Checked = true;
        _save();

        _services.TryToLogout();
        var services = LogIn(_login, "first");
        var service = Assert.Single(UI.Field<User>(services, "_selectedUser").Services);
        Assert.Equal(("Mail", "https://mail.example.org", "the mail"), (service.ServiceName, service.ServiceUrl, service.ServiceNotes));
        var account = Assert.Single(service.Accounts);
        Assert.Equal(("Work", "me@example.org", "pass-2", "+33 1"), (account.Label, account.Username, account.Password, account.PhoneNumber));
        Assert.NotEqual(0, account.LastUpdateTick);
        Assert.Contains("Service added", _logs());
        Assert.Contains("Account Password changed", _logs());
    }

    [Fact]
    public void BlankCredentialsDuplicateServicesAndDuplicateUsernamesAreRefusedAndSaveNothing()
    {
        _addService("Mail", "me", "p");

        // A refused account saves nothing and stays in the form as typed.
        _select("_accounts_LB", "+ New Account");
        _set("_username_TB", "me");
        _set("_password_PTB", "q");
        Assert.Equal(["Error: The 'me' username already exists on this Service."], _save("OK"));
        _set("_username_TB", "other");
        _set("_password_PTB", "");
        Assert.Equal(["Error: Account username and password cannot be empty."], _save("OK"));
        Assert.Equal("other", _field<Control>("_username_TB").Text);
        Assert.Single(LoadUser("first").Services.Single().Accounts);

        // Leaving the refused account edits for a new service asks whether to save them, and the
        // answer is No.
        _select("_services_LB", "+ New Service", "No");
        _set("_serviceName_TB", "MAIL");
        // Service names are compared without case, so MAIL clashes with Mail.
        Assert.Equal(["Error: The service named MAIL already exists."], _save("OK"));
        _set("_serviceName_TB", " ");
        // A blank service name is skipped without any message and saves nothing.
        Assert.Empty(UI.Answer(_field<ToolStripMenuItem>("saveToolStripMenuItem").PerformClick));
        Assert.Single(LoadUser("first").Services);
    }

    [Fact]
    public void SwitchingWithUnsavedEditsAsksToSave()
    {
        _addService("Bank", "b", "p");
        _addService("Mail", "m", "p");

        _set("_serviceNotes_TB", "kept");
        // Cancel keeps Mail selected, along with its unsaved notes.
        _select("_services_LB", "Bank", "Cancel");
        Assert.Equal("Mail", _field<ListBox>("_services_LB").SelectedItem?.ToString());

        // Yes saves Mail's notes before switching, and Bank then shows its own empty notes.
        _select("_services_LB", "Bank", "Yes", "OK");
        Assert.Equal("kept", _user.Services.Single(x => x.ServiceName == "Mail").ServiceNotes);
        Assert.Equal("Bank", _field<ListBox>("_services_LB").SelectedItem?.ToString());
        Assert.Equal("", _field<Control>("_serviceNotes_TB").Text);

        _set("_serviceNotes_TB", "dropped");
        // No drops the notes typed for Bank and switches to Mail, which shows its saved notes.
        _select("_services_LB", "Mail", "No");
        Assert.Equal("", _user.Services.Single(x => x.ServiceName == "Bank").ServiceNotes);
        Assert.Equal("kept", _field<Control>("_serviceNotes_TB").Text);

        // Account edits dropped with No are not logged at the next save.
        _addAccount("spare", "s", "p");
        _set("_username_TB", "s2");
        _set("_password_PTB", "p2");
        // Selecting account m and answering No drops the s2 and p2 edits made to spare.
        _select("_accounts_LB", "m", "No");
        _set("_serviceNotes_TB", "notes");
        _save();
        Assert.DoesNotContain("Account Username changed", _logs());
    }

    [Fact]
    public void DeletionsAreConfirmedSavedAtOnceAndLoggedOnTheNextSave()
    {
        _addService("Mail", "me", "p");
        _addAccount("", "other", "q");
        _select("_accounts_LB", "me");

        // No leaves both accounts in place. Yes removes me from the store at once, while its log
        // entry waits for the next save.
        UI.Answer(_field<Button>("_deleteAccount_B").PerformClick, "No");
        Assert.Equal(2, _user.Services.Single().Accounts.Count);
        UI.Answer(_field<Button>("_deleteAccount_B").PerformClick, "Yes");
        Assert.Equal(["other"], LoadUser("first").Services.Single().Accounts.Select(x => x.Username));
        Assert.DoesNotContain(_logs(), x => x.Contains("removed"));
        _save();
        Assert.Contains("Account 'me' from Service 'Mail' removed", _logs());

        // Deleting the service also saves at once; its log entry appears with the save that adding
        // Bank makes.
        UI.Answer(_field<Button>("_deleteService_B").PerformClick, "Yes");
        Assert.Empty(LoadUser("first").Services);
        _addService("Bank", "b", "p");
        Assert.Contains("Service 'Mail' removed", _logs());
    }

    [Fact]
    public void FiltersNarrowTheListsAndClearResetsThem()
    {
        _addService("Mail", "me@example.org", "p", "Work");
        _addAccount("Home", "home@example.org", "q");
        _addService("Bank", "12345", "r");

        // Filters ignore case, so ma matches Mail. Home is listed before Work even though Work was
        // added first.
        _set("_serviceFilter_TB", "ma");
        Assert.Equal(["Mail"], _listed("_services_LB"));
        Assert.Equal(["Home (home@example.org)", "Work (me@example.org)"], _listed("_accounts_LB"));

        _set("_identifierFilter_TB", "home");
        Assert.Equal(["Home (home@example.org)"], _listed("_accounts_LB"));

        _set("_serviceFilter_TB", "");
        _set("_identifierFilter_TB", "");
        // work appears only in the Work account, so Bank drops out and Mail lists only that
        // account.
        _set("_textFilter_TB", "work");
        Assert.Equal(["Mail"], _listed("_services_LB"));
        Assert.Equal(["Work (me@example.org)"], _listed("_accounts_LB"));

        _field<Button>("_clear_B").PerformClick();
        // Clear empties every filter, and the full service list comes back as Bank, Mail.
        Assert.Equal(["Bank", "Mail"], _listed("_services_LB"));
        Assert.Equal("", _field<Control>("_textFilter_TB").Text);
    }

    [Fact]
    public void CopiedPasswordsAreClearedFromTheClipboardAfterTheUsersTimeout()
    {
        // A timeout of 1 pairs with the 1.1 s wait below: the first tick comes too early to clear,
        // and the second tick clears the clipboard.
        _user.CleaningClipboardTimeout = 1;
        _addService("Mail", "me", "the-password");

        _field<Button>("_copy_B").PerformClick();
        Assert.Equal("the-password", Clipboard.GetText());
        Assert.Contains("Password copied", _logs());

        UI.Call(_services, "_timeoutTimer_Tick", null, EventArgs.Empty);
        Assert.Equal("the-password", Clipboard.GetText());
        Thread.Sleep(1100);
        UI.Call(_services, "_timeoutTimer_Tick", null, EventArgs.Empty);
        Assert.Equal("", Clipboard.GetText());
    }

    [Fact]
    public void OpenUrlHandsTheServiceUrlToTheDesktopOpener()
    {
        var bin = Path.Combine(UI.Home, "bin");
        Directory.CreateDirectory(bin);
        var opened = Path.Combine(UI.Home, "opened.txt");
        // A shell script named xdg-open, put first on PATH, writes the arguments it receives to
        // opened.txt so the test can read which URL was opened.
        File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$@\" > '{opened}'\n");
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            _addService("Mail", "me", "p");
            _field<Button>("_openUrl_B").PerformClick();
            // The test waits for the file because the script runs as its own process.
            UI.Pump(() => File.Exists(opened));
            Assert.Equal("https://mail.example.org", File.ReadAllText(opened).Trim());
            Assert.Contains("Service URL opened", _logs());
        }
        finally
        {
            // PATH is restored even when an assertion fails, so later tests don't pick up the
            // script.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [Fact]
    public void QrCodesShowForTheSetDurationOrSayTheFeatureIsOff()
    {
        _addService("Mail", "me", "p");
        // Before QrCodeDuration is set, the button only reports the feature as off.
        Assert.Equal(["Feature deactivated: The QrCode feature is deactivated.\nYou can enable it, set the QrCode duration upper than 0 in your User Settings."],
            UI.Answer(_field<Button>("_passwordQrCode_B").PerformClick, "OK"));

        _user.QrCodeDuration = 300;
        var started = DateTime.Now;
        _field<Button>("_usernameQrCode_B").PerformClick();
        // With a duration of 300, the click is expected to take between 250 ms and 5 s.
        Assert.InRange((DateTime.Now - started).TotalMilliseconds, 250, 5000);
        Assert.Contains("Username QrCode shown", _logs());
    }

    [Fact]
    public void HotKeysTypeTheUsernameAndThePasswordIntoTheFocusedBox()
    {
        _addService("Mail", "the-user", "the-pass");
        var target = _field<RichTextBox>("_accountNotes_TB");
        _services.Window.Activate();
        // After a save the window puts the focus on the service filter half a second later.
        var settled = DateTime.Now.AddMilliseconds(700);
        UI.Pump(() => DateTime.Now > settled && target.Focus() && target.Focused);

        // In SendKeys notation, ^+L is Ctrl+Shift+L, which types the username, and ^+P is
        // Ctrl+Shift+P, which types the password.
        SendKeys.SendWait("^+L");
        UI.Pump(() => target.Text == "the-user");
        SendKeys.SendWait("^+P");
        UI.Pump(() => target.Text == "the-userthe-pass");
        Assert.Contains("Username copied", _logs());
        Assert.Contains("Password copied", _logs());

        // Logged out, the hot keys do nothing.
        UI.Answer(() => _services.TryToLogout(), "No");
        var box = UI.Field<YPrivateTextBox>(_login, "_private_PTB");
        _login.Window.Activate();
        UI.Pump(() => box.Focus() && box.Focused);
        SendKeys.SendWait("^+L");
        // DoEvents handles the sent keystrokes first, so an empty box shows that they typed
        // nothing.
        Application.DoEvents();
        Assert.Equal("", box.Text);
    }

    [Fact]
    public void DuplicatedAndExpiredPasswordsAreWarnedAndRightClickGoesToTheAccount()
    {
        _addService("Bank", "b", "same");
        _addService("Mail", "m", "same");
        var menu = _field<ToolStripMenuItem>("showWarningsToolStripMenuItem");
        // Two accounts sharing a password make one warning.
        Assert.Equal("Show 1 warnings", menu.Text);

        _user.PasswordsTimeout = 1;
        foreach (var service in _user.Services)
            service.Accounts.Single().LastUpdate = DateTime.Now.AddMonths(-2);
        // Setting the user again recounts the warnings: two expired passwords plus the shared one
        // give 3.
        UI.Answer(() => _services.SetUser(_user), "No");
        Assert.Equal("Show 3 warnings", menu.Text);

        var warnings = _field<WarningsControl>("_warningsControl");
        var expired = UI.Field<ListBox>(warnings, "_expiredPasswords_LB");
        Assert.Equal(2, expired.Items.Count);
        // The right click is on the first item while the second is selected.
        expired.SelectedIndex = 1;
        // A right click, as the window system hands it to the list: button down, then up.
        UI.Call(expired, "WndProc", Message.Create(expired.Handle, 0x204, (IntPtr)2, (IntPtr)0x00050005));
        // This call and the one above send the right button up (0x205) and down (0x204) messages.
        // lParam holds x in the low word and y in the high word, so 0x00050005 is the point (5, 5)
        // on the first row, and wParam 2 marks the right button as held.
        UI.Call(expired, "WndProc", Message.Create(expired.Handle, 0x205, IntPtr.Zero, (IntPtr)0x00050005));
        // The right-clicked item, not the selected one, decides where the window goes: Bank and
        // its account b.
        Assert.Equal("Bank", _field<ListBox>("_services_LB").SelectedItem?.ToString());
        Assert.Equal("b", _field<ListBox>("_accounts_LB").SelectedItem?.ToString());
    }

    [Fact]
    public void TheLogsWindowListsTheNewestEvents()
    {
        _field<ToolStripMenuItem>("showLogsToolStripMenuItem").PerformClick();
        var list = UI.Field<ListBox>(_field<LogsControl>("_logsControl"), "_logs_LB");
        // The newest entry is at index 0, and Substring(21) skips the text placed before the
        // message.
        Assert.Equal("Attempt to login successfully", list.Items[0].ToString()!.Substring(21));

        _addService("Mail", "me", "p");
        _field<Button>("_copy_B").PerformClick();
        // Copying logs an entry that the open logs list shows at its top.
        UI.Pump(() => list.Items[0].ToString()!.EndsWith("Password copied"));
    }

    [Fact]
    public void IdleTimeoutAsksToSaveWithoutCancelThenReturnsToTheLoginWindow()
    {
        _user.LogoutTimeout = 1;
        _addService("Mail", "me", "p");
        _set("_serviceNotes_TB", "unsaved");
        // Moves the last action two minutes back, past the LogoutTimeout of 1, so the next tick
        // finds the user idle.
        typeof(UserServicesControl).GetField("_lastActionTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .SetValue(_services, DateTime.Now.AddMinutes(-2));

        var asked = UI.Answer(() => UI.Call(_services, "_timeoutTimer_Tick", null, EventArgs.Empty), "No");
        // The idle prompt offers no Cancel, and answering No logs out without saving the unsaved
        // notes.
        Assert.StartsWith("Warning: Some informations have been changed without saving.", asked.Single());
        Assert.True(_login.Window.Visible);
        Assert.False(_services.Window.Visible);
        Assert.Contains("Login timeout reached without saving changes", _logs());
        Assert.Empty(LoadUser("first").Services.Single().ServiceNotes);
    }
}
