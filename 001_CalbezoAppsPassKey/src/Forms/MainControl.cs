/*
 * Runs a two-step sign-in: the first Enter in the private text box takes a username and prepares
 * that user's login logs, then each later Enter adds a password and retries opening the user's
 * database with every password entered so far. Files are named by the username's hash, with ".pku"
 * for the user data and ".pkl" for the logs, inside DatabaseDirectory. A timer restarted on every
 * key release ends an idle attempt as Escape does. On success this window hides, the state is
 * reset and the user services control is shown with the loaded user.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Apps.PassKey.Properties;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.Forms;

public partial class MainControl : UserControl, IYWindow
{
    /// <summary>
    /// Relative path, so it resolves against the current working directory, unlike the exception
    /// log placed beside the assembly in the constructor.
    /// </summary>
    public static readonly string DatabaseDirectory = "./raw";
    /// <summary>
    /// Idle time in milliseconds, 5 seconds, used as the reset timer's interval.
    /// </summary>
    public static readonly int ResetTimeout = 5000;
    /// <summary>
    /// Passed as the cost argument to every slow hash here, both for passwords and for the logs
    /// key.
    /// </summary>
    public static readonly byte GlobalTimeFactor = 6;
    private YWindow? _window = null;
    public Icon? Icon => Resources.Icon;

    /// <summary>
    /// Resolved lazily and again after the window has been disposed.
    /// </summary>
    public YWindow Window
    {
        get
        {
            if (_window is null || _window.IsDisposed)
                _window = YWindow.FromControl(this);
            return _window;
        }
        set
        {
            if (_window != value)
                _window = value;
        }
    }

    private UserServicesControl? _userControl = null;

    /// <summary>
    /// A disposed services control is replaced by a new one built with this control as its owner.
    /// </summary>
    public UserServicesControl UserControl
    {
        get
        {
            if (_userControl == null || _userControl.IsDisposed)
            {
                _userControl = new UserServicesControl(this);
                YWindow.FromControl(_userControl);
            }

            return _userControl;
        }
    }

    private readonly System.Windows.Forms.Timer _resetTimer = new()
    {
        Interval = ResetTimeout
    };

    /// <summary>
    /// Null means the box is waiting for a username; ResetCredentials returns it there.
    /// </summary>
    private string? _username = null;
    /// <summary>
    /// Kept index for index with _passwords: one entry per password submitted in the current
    /// attempt.
    /// </summary>
    private readonly List<string> _hashedPasswords = [];
    private readonly List<string> _passwords = [];
    /// <summary>
    /// Survives ResetCredentials, so it is saved only when the next username is entered.
    /// </summary>
    private UserLogs? _userLogs = null;
    public static string AppTitle =>
        $"𝚼.P@s$Key - v{YAssemblyInformations.GetAssemblyVersion(YAssemblyInformations.YTargetAssembly.ExecutingAssembly)}";

    public MainControl(string[] args)
    {
        InitializeComponent();
        YException.LogFile = Path.Combine(
            YAssemblyInformations.GetAssemblyDirectory(YAssemblyInformations.YTargetAssembly.ExecutingAssembly),
            "unhandled.exceptions.log");
        _resetTimer.Tick += _resetTimer_Tick;
        Text = AppTitle;
        if (!Directory.Exists(DatabaseDirectory))
        {
            Directory.CreateDirectory(DatabaseDirectory);
        }

        _private_PTB.KeyUp += _private_TB_KeyUp;
        if (!string.IsNullOrWhiteSpace(args.FirstOrDefault()))
        {
            // The username goes through the step of a typed one, which loads the user's logs and
            // masks the box for the password step. The idle reset waits for the first key.
            _private_PTB.Text = args.First();
            _private_TB_KeyUp(_private_PTB, new KeyEventArgs(Keys.Enter));
            _resetTimer.Stop();
        }
        HandleCreated += _handleCreated;
    }

    private void _handleCreated(object? sender, EventArgs e)
    {
        // Both window buttons become one new Button that is not added to any control here.
        Window.CancelButton = Window.AcceptButton = new Button();
    }

    private void _resetTimer_Tick(object? sender, EventArgs e)
    {
        // The idle reset ends the attempt as Escape does, marking it unsuccessful.
        _private_TB_KeyUp(_private_PTB, new KeyEventArgs(Keys.Escape));
    }

    private void _private_TB_KeyUp(object? sender, KeyEventArgs e)
    {
        // Runs on every key release, so the idle reset always counts from the last key.
        YStaticMethods.Restart(_resetTimer);

        if (e.KeyCode == Keys.Enter)
        {
            // An empty Enter does nothing and keeps any whitespace in the box.
            if (string.IsNullOrWhiteSpace(_private_PTB.Text))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(_username))
            {
                _username = _private_PTB.Text;
                // Saves the previous user's logs before the new user's are loaded.
                if (_userLogs != null)
                {
                    _userLogs.Save();
                    _userLogs = null;
                }

                var userLogsDatabase = Path.Combine(DatabaseDirectory,
                    YSecurity.GetCalbezoHash(_username) + ".pkl");
                var userDatabase = Path.Combine(DatabaseDirectory,
                    YSecurity.GetCalbezoHash(_username) + ".pku");
                // Logs load only for a known user; for an unknown name _userLogs stays null, the
                // password step still appears and _getUser returns null on each Enter.
                if (File.Exists(userDatabase))
                {
                    try
                    {
                        // The logs key is the slow hash of the username hash, so it is derived
                        // from the username alone.
                        _userLogs = File.Exists(userLogsDatabase)
                            ? UserLogs.Load(YSecurity.GetCalbezoHash(_username),
                                YSecurity.GetSlowCalbezoHash(YSecurity.GetCalbezoHash(_username),
                                    GlobalTimeFactor))
                            : new UserLogs(YSecurity.GetCalbezoHash(_username),
                                YSecurity.GetSlowCalbezoHash(YSecurity.GetCalbezoHash(_username),
                                    GlobalTimeFactor));
                    }
                    catch (YSecurityErrorException exception)
                    {
                        if (exception.ErrorSource == YSecurityErrorException.SourceCode.DatabaseFile)
                            YUserInteract.Alert(
                                "Logs database file cannot be loaded.\nDatabase file : " +
                                YSecurity.GetCalbezoHash(_username) + ".pkl",
                                "Error");
                        else
                            YUserInteract.Alert(
                                $"Logs database file corrupted.\nDatabase file : {YSecurity.GetCalbezoHash(_username)}.pkl\nError source : {exception.Source}\nError level : {exception.ErrorLevel}",
                                "Error");
                        // Shown after the alert; _userLogs stays as it was before the failed load.
                        exception.Handle();
                    }
                    catch (Exception exception)
                    {
                        YUserInteract.Alert(exception.Message, "Error");
                    }
                }

                _private_L.Text = "Password :";
                _private_PTB.Text = "";
                _private_PTB.PasswordChar = '¤';
                _resetTimer.Start();
                // Returns before the shared clear at the end, which this step already did.
                return;
            }

            // Passwords accumulate: after three Enters both lists hold three entries and all three
            // are tried together.
            _passwords.Add(_private_PTB.Text);
            _hashedPasswords.Add(YSecurity.GetSlowCalbezoHash(_private_PTB.Text, GlobalTimeFactor));
            var user = _getUser(_username, _passwords.ToArray(), _hashedPasswords.ToArray());
            if (user != null)
            {
                Window.Hide();
                ResetCredentials();
                UserControl.SetUser(user);
                UserControl.Window.Show();
            }
        }
        else if (e.KeyCode == Keys.Escape)
        {
            if (_userLogs != null && !string.IsNullOrWhiteSpace(_username))
            {
                // Only a log already written by a failed load is rewritten; the Replace changes
                // messages that start with that phrase and leaves others as they are.
                var log = _userLogs.GetCurrentLoginLog(YSecurity.GetCalbezoHash(_username));
                if (log != null)
                {
                    // The log id is moved to the current time in ticks.
                    log.LogId = DateTime.Now.Ticks;
                    log.LogMessage = log.LogMessage.Replace("Attempt to login with ",
                        "Attempt to login unsuccessfully with ");
                    _userLogs.Save();
                }
            }

            ResetCredentials();
        }
        else
        {
            // Ordinary keys return here so the text typed so far is kept.
            return;
        }

        // Clears the box after a password Enter or an Escape.
        _private_PTB.Text = "";
    }

    public void ResetCredentials()
    {
        _username = null;
        _passwords.Clear();
        _hashedPasswords.Clear();
        _private_L.Text = "Username :";
        _private_PTB.Text = "";
        // The null character turns masking off for the username step.
        _private_PTB.PasswordChar = '\0';
        _resetTimer.Stop();
    }

    public void Show() => Window.Show();
    public void Close() => Window.Close();

    private User? _getUser(string username, string[] passwords, string[] hashedPasswords)
    {
        try
        {
            var databaseFile = Path.Combine(DatabaseDirectory,
                YSecurity.GetCalbezoHash(username) + ".pku");
            // Without a user file or loaded logs no load is tried.
            if (!File.Exists(databaseFile) || _userLogs == null)
            {
                return null;
            }

            // The key list is the username followed by every hashed password in entry order; with
            // two passwords it holds three strings.
            var user = YDatabase.Load<User>(databaseFile,
                (new[] {username}).Concat(hashedPasswords).ToArray());
            // Plain passwords are attached to the loaded user, not stored in the file.
            user.Passwords = passwords;
            var log = _userLogs.GetCurrentLoginLog(YSecurity.GetCalbezoHash(username));
            if (log != null)
            {
                log.LogId = DateTime.Now.Ticks;
                log.LogMessage = "Attempt to login successfully";
                _userLogs.Save();
            }
            else
            {
                _userLogs.AddLog(YSecurity.GetCalbezoHash(username), "Attempt to login successfully");
            }

            user.UserLogs = _userLogs;
            // Sets each service's UserId and each account's ServiceId from their parents.
            foreach (var service in user.Services)
            {
                service.UserId = user.UserId;
                foreach (var account in service.Accounts)
                {
                    account.ServiceId = service.ServiceId;
                }
            }

            return user;
        }
        catch (YSecurityErrorException exception)
        {
            exception.Handle();
            // A DatabaseFile error is treated as a wrong password set and logged; any other source
            // is reported as a corrupted file.
            if (exception.ErrorSource != YSecurityErrorException.SourceCode.DatabaseFile)
            {
                YUserInteract.Alert(
                    $"Database file corrupted.\nDatabase file : {YSecurity.GetCalbezoHash(username)}.pku\nError source : {exception.Source}\nError level : {exception.ErrorLevel}",
                    "Error");
            }
            else
            {
                if (_userLogs == null)
                {
                    YUserInteract.Alert(
                        "Logs database file cannot be loaded.\nDatabase file : " +
                        YSecurity.GetCalbezoHash(username) + ".pkl", "Error");
                    return null;
                }

                var log = _userLogs.GetCurrentLoginLog(YSecurity.GetCalbezoHash(username));
                if (log != null)
                {
                    log.LogId = DateTime.Now.Ticks;
                    // Records ErrorLevel with the count wording; Escape or the idle reset later
                    // changes this to an unsuccessful attempt.
                    log.LogMessage = $"Attempt to login with {exception.ErrorLevel} passwords";
                    _userLogs.Save();
                }
                else
                {
                    _userLogs.AddLog(YSecurity.GetCalbezoHash(username),
                        $"Attempt to login with {exception.ErrorLevel} passwords");
                }
            }

            return null;
        }
        catch (Exception exception)
        {
            YUserInteract.Alert(exception.Message, "Error");
            return null;
        }
    }

    private void _newUserToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        // A null user and null second argument open the dialog for creating a user; success is
        // confirmed only on OK.
        if (UserSettingsControl.ShowUserDialog(null, null) == DialogResult.OK)
        {
            YUserInteract.Inform("New user added successfully", "Success");
        }
    }

    private void _generateRandomPasswordToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        // The argument false is passed to the password generator form as given.
        GeneratePasswordControl.ShowGeneratePasswordForm(false);
    }

    private void _aboutToolStripMenuItem_Click(object? sender, EventArgs e)
    {
        AboutControl.ShowAboutDialog();
    }
}
