/*
 * A dialog that migrates one user's database from an older version picked in the combo box. A
 * single text box serves two stages, chosen by whether _username is empty. The first Enter takes
 * the username, opens or creates that user's logs, and switches the box to masked password entry.
 * Each later Enter adds the typed password to _passwords and retries loading the user file with
 * the username and every password gathered so far. On success the user is saved again and the
 * migration log is marked as done, while a wrong password logs the attempt. Escape marks the
 * logged attempt as unsuccessful, and both outcomes return to username entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calbezo.Apps.PassKey.Database;
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Apps.PassKey.Properties;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.src.Forms
{
    public class DatabaseMigrationToolControl : UserControl, IYWindow
    {

        #region Properties

        #region IYWindow

        public Icon Icon { get { return Resources.Icon; } }
        public YWindow Window
        {
            get
            {
                // The host window is created on first use and created again if the previous one
                // was disposed.
                if (_window == null || _window.IsDisposed) { _window = YWindow.FromControl(this); }
                return _window;
            }
            set
            {
                if (_window != value) { _window = value; }
            }
        }

        #endregion

        #endregion

        #region Fields

        #region IYWindow

        private YWindow _window = null;

        #endregion

        #region Private fields

        /// <summary>
        /// Both _getUserLogsByVersion and _getUserByVersion test SelectedIndex == 0, which is the
        /// position of the only entry here.
        /// </summary>
        private readonly string[] _oldVersions = ["v1.5.X"];
        /// <summary>
        /// An empty value means the control is waiting for a username, and any other value means it
        /// is waiting for passwords.
        /// </summary>
        private string _username = string.Empty;
        /// <summary>
        /// Passwords pile up across Enter presses until _resetCredentials clears them, so each load
        /// attempt uses all of them.
        /// </summary>
        private readonly List<string> _passwords = [];
        /// <summary>
        /// Kept across attempts and across a reset, and only saved and dropped when the next
        /// username is entered.
        /// </summary>
        private UserLogs? _userLogs = null;

        #endregion

        #region Designer fields

        private Label label1;
        private ComboBox _oldVersion_CB;
        private YPrivateTextBox _private_PTB;
        private Label _private_L;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #endregion

        public DatabaseMigrationToolControl()
        {
            InitializeComponent();

            Text = MainControl.AppTitle + " - Database Migration Tool";

            _oldVersion_CB.Items.AddRange(_oldVersions);

            // KeyUp on the text box drives the whole flow, because the control has no buttons.
            _private_PTB.KeyUp += _private_TB_KeyUp;
        }

        #region Fonctions internes

        private void _private_TB_KeyUp(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // With blank input or no version chosen, this returns before the text box is
                // cleared, so the typed text stays in the box.
                if (_private_PTB.Text.IsNullOrWhiteSpace() ||
                    _oldVersion_CB.SelectedIndex < 0)
                { return; }

                if (_username.IsNullOrWhiteSpace())
                {
                    _username = _private_PTB.Text;
                    // Logs still held from the previous user are saved before new ones are loaded.
                    if (_userLogs is not null)
                    {
                        _userLogs.Save();
                        _userLogs = null;
                    }

                    // Both file names come from the username hash: .pkl holds the logs and .pku
                    // holds the user database.
                    string logsFile = Path.Combine(MainControl.DatabaseDirectory, _username.GetCalbezoHash() + ".pkl");
                    string userFile = Path.Combine(MainControl.DatabaseDirectory, _username.GetCalbezoHash() + ".pku");

                    // When no user file exists, no logs are opened here, yet the control still
                    // moves to the password stage, and _getUser later returns null for it.
                    if (File.Exists(userFile))
                    {
                        try
                        {
                            // Existing logs are opened according to the old version, and otherwise
                            // a fresh log set is built with the hash as its name and the slow hash
                            // of that hash as its password.
                            if (File.Exists(logsFile))
                            { _userLogs = _getUserLogsByVersion(_username); }
                            else { _userLogs = new(_username.GetCalbezoHash(), _username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor)); }
                        }
                        catch (YSecurityErrorException secError)
                        {
                            // A wrong password gets a short message, while any other security
                            // error also shows its source and level.
                            if (secError.ErrorSource == YSecurityErrorException.SourceCode.FilePasswordIncorrect)
                            { YUserInteract.Alert("Logs database file cannot be loaded.\nDatabase file : " + _username.GetCalbezoHash() + ".pkl", "Error"); }
                            else
                            { YUserInteract.Alert($"Logs database file corrupted.\nDatabase file : {_username.GetCalbezoHash()}.pkl\nError source : {secError.Source}\nError level : {secError.ErrorLevel}", "Error"); }
                        }
                        catch (Exception otherEx)
                        { YUserInteract.Alert(otherEx.Message, "Error"); }
                    }

                    // Switches to the password stage, and the '¤' mask hides what is typed from
                    // here on.
                    _private_L.Text = "Password :";
                    _private_PTB.Text = "";
                    _private_PTB.PasswordChar = '¤';
                }
                else
                {
                    // Logs are created here when they could not be loaded or when the user file
                    // was missing.
                    if (_userLogs is null) _userLogs = new(_username.GetCalbezoHash(), _username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor));
                    _passwords.Add(_private_PTB.Text);

                    // For example, after passwords "p1" and "p2", this call tries the username,
                    // "p1" and "p2" together.
                    User? user = _getUser(_username, _passwords.ToArray());
                    if (user is not null)
                    {
                        // The user loaded under the old version is saved back through User.Save
                        // before the log is updated.
                        user.Save();
                        Log? log = _userLogs.GetCurrentMigrationLog( _username.GetCalbezoHash());
                        if (log is not null)
                        {
                            // The log's id is replaced by the current tick count and its text is
                            // rewritten as a success message naming both versions.
                            log.LogId = DateTime.Now.Ticks;
                            log.LogMessage = $"Database migrated from {_oldVersion_CB.Text} to {YAssemblyInformations.GetAssemblyVersion().ToString(YVersionFormat.Revision)} successfully";
                            _userLogs.Save();
                            YUserInteract.Inform(log.LogMessage, "Database migrated successfully");
                        }
                        // Returns to username entry, but _userLogs stays set until the next
                        // username is entered.
                        _resetCredentials();
                    }
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (_userLogs is not null)
                {
                    // Escape only changes a log that exists for the current username hash.
                    Log? log = _userLogs.GetCurrentMigrationLog(_username.GetCalbezoHash());
                    if (log is not null)
                    {
                        log.LogId = DateTime.Now.Ticks;
                        // Replace changes only a message that still contains the attempt wording,
                        // so any other message is saved unchanged.
                        log.LogMessage = log.LogMessage.Replace("Attempt to migrate database with ", "Attempt to migrate database unsuccessfully with ");
                        _userLogs.Save();
                    }
                }
                _resetCredentials();
            }
            else { return; }

            // Reached only after Enter with valid input or after Escape.
            _private_PTB.Text = "";
        }

        private UserLogs? _getUserLogsByVersion(string username)
        {
            if (_oldVersion_CB.SelectedIndex == 0)
            {
                // Loaded with the username hash as both name and key, then given the same password
                // a newly created log set receives. A logged attempt has already saved the logs
                // under that password, so they open with it then.
                string password = _username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor);
                UserLogs userLogs;
                // The logs are first opened with the username hash as their key. If that raises a
                // security error, they are loaded again with the slow-hash password, and any error
                // from that second load reaches the caller's catch.
                try { userLogs = UserLogs.Load(username.GetCalbezoHash(), username.GetCalbezoHash()); }
                catch (YSecurityErrorException) { return UserLogs.Load(username.GetCalbezoHash(), password); }
                userLogs.Password = password;
                return userLogs;
            }

            return null;
        }

        private User? _getUser(string username, string[] passwords)
        {
            // This rebuilds the same .pku path as the key handler, so _getUser can also be called
            // on its own.
            string userFile = Path.Combine(MainControl.DatabaseDirectory, username.GetCalbezoHash() + ".pku");

            try
            {
                // A missing file returns null with no alert and no log entry.
                if (!File.Exists(userFile))
                {
                    return null;
                }

                User user = _getUserByVersion(userFile, username, passwords);

                if (_userLogs is null) _userLogs = new(_username.GetCalbezoHash(), _username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor));
                // At most one migration log per username hash is looked up, and it is reused by
                // later attempts.
                Log? log = _userLogs.GetCurrentMigrationLog(username.GetCalbezoHash());
                // A successful load with no attempt logged yet in this session adds the migration
                // log that the caller then marks as done, as the login does.
                if (log is null)
                {
                    _userLogs.AddLog(username.GetCalbezoHash(), $"Attempt to migrate database with {passwords.Length} passwords");
                }

                return user;
            }
            catch (YSecurityErrorException ysecEx)
            {
                // On a wrong password, the exception's ErrorLevel is written into the log text as
                // the password count.
                if (ysecEx.ErrorSource == YSecurityErrorException.SourceCode.FilePasswordIncorrect)
                {
                    // With no log set there is nowhere to record the attempt, so only an alert is
                    // shown.
                    if (_userLogs is null)
                    {
                        YUserInteract.Alert("Logs database file cannot be loaded.\nDatabase file : " + username.GetCalbezoHash() + ".pkl", "Error");
                        return null;
                    }
                    Log? log = _userLogs.GetCurrentMigrationLog(username.GetCalbezoHash());

                    // An existing attempt log is overwritten and saved, so repeated failures keep
                    // one entry and do not add one entry per try.
                    if (log is not null) 
                    {
                        log.LogId = DateTime.Now.Ticks;
                        log.LogMessage = $"Attempt to migrate database with {ysecEx.ErrorLevel} passwords";
                        _userLogs.Save();
                    }
                    else
                    {
                        _userLogs.AddLog(username.GetCalbezoHash(), $"Attempt to migrate database with {ysecEx.ErrorLevel} passwords");
                    }
                }
                else
                {
                    // Other security errors are treated as corruption of the .pku file.
                    YUserInteract.Alert($"Database file corrupted.\nDatabase file : {username.GetCalbezoHash()}.pku\nError source : {ysecEx.Source}\nError level : {ysecEx.ErrorLevel}", "Error");
                }
                return null;
            }
            catch (Exception ex)
            {
                // Any other failure shows its message and returns null, so the key handler leaves
                // the credentials as they are.
                YUserInteract.Alert(ex.Message, "Error");
                return null;
            }
        }

        /// <summary>
        /// Permet de charger une base de données en fonction de la version actuelle et de la version de la base de données sélectionnées par l'utilisateur
        /// </summary>
        /// <param name="userFile">Fichier de base de données de l'utilisateur</param>
        /// <param name="username">Nom d'utilisateur</param>
        /// <param name="passwords">Mots de passe</param>
        /// <returns><see cref="User"/> si succès, <see langword="null"/> sinon.</returns>
        private User? _getUserByVersion(string userFile, string username, string[] passwords)
        {
            if (_oldVersion_CB.SelectedIndex == 0)
            {
                // Union keeps the first occurrence of each value, in order. For example, username
                // "a" with passwords ["b","a"] gives the keys ["a","b"].
                User user = YDatabase.Load<User>(userFile, new[] { username }.Union(passwords).ToArray());
                user.Passwords = new[] { username }.Union(passwords).ToArray();
                // Only the local variable is replaced, so the caller's array keeps the plain
                // passwords.
                passwords = passwords.Select(x => x.GetSlowCalbezoHash(MainControl.GlobalTimeFactor)).ToArray();
                // The username stays plain and is followed by one slow hash per password. Concat
                // keeps duplicates, so "a",["b","a"] gives ["a", hash("b"), hash("a")].
                user.HashedPasswords = new[] { username }.Concat(passwords).ToArray();

                return user;
            }
            

            return null;
        }

        /// <summary>
        /// Returns the control to username entry and leaves _userLogs as it is.
        /// </summary>
        private void _resetCredentials()
        {
            _username = string.Empty;
            _passwords.Clear();
            _private_L.Text = "Username :";
            _private_PTB.Text = "";
            // '\0' turns off masking, so the username shows in clear.
            _private_PTB.PasswordChar = '\0';
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Wraps a new control in a window and shows it modally, returning that window's result.
        /// </summary>
        static public DialogResult ShowDatabaseMigrationToolDialog() => YWindow.FromControl(new DatabaseMigrationToolControl()).ShowDialog();

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this._oldVersion_CB = new ComboBox();
            this._private_PTB = new YPrivateTextBox();
            this._private_L = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(73, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Old version :";
            // 
            // _oldVersion_CB
            // 
            this._oldVersion_CB.BackColor = Color.Black;
            this._oldVersion_CB.DropDownStyle = ComboBoxStyle.DropDownList;
            this._oldVersion_CB.ForeColor = Color.White;
            this._oldVersion_CB.FormattingEnabled = true;
            this._oldVersion_CB.Location = new Point(82, 3);
            this._oldVersion_CB.Name = "_oldVersion_CB";
            this._oldVersion_CB.Size = new Size(215, 23);
            this._oldVersion_CB.TabIndex = 1;
            // 
            // _private_PTB
            // 
            this._private_PTB.AllowCopy = false;
            this._private_PTB.AllowCut = false;
            this._private_PTB.BackColor = Color.Black;
            this._private_PTB.CharacterNumber = 0;
            this._private_PTB.EnableAllShortcuts = true;
            this._private_PTB.ForeColor = Color.White;
            this._private_PTB.Location = new Point(82, 32);
            this._private_PTB.Name = "_private_PTB";
            this._private_PTB.OffFocusDisplayBehavior = YPrivateTextBox.YPrivateTextBoxOffFocusDisplayBehavior.None;
            this._private_PTB.PasswordChar = '\0';
            this._private_PTB.ShowPrivateTextBehavior = YPrivateTextBox.YPrivateTextBoxShowPrivateTextBehavior.OnClick;
            this._private_PTB.Size = new Size(215, 21);
            this._private_PTB.TabIndex = 8;
            this._private_PTB.UseDarkIcon = true;
            // 
            // _private_L
            // 
            this._private_L.AutoSize = true;
            this._private_L.Location = new Point(3, 34);
            this._private_L.Name = "_private_L";
            this._private_L.Size = new Size(66, 15);
            this._private_L.TabIndex = 7;
            this._private_L.Text = "Username :";
            // 
            // DatabaseMigrationToolControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this._private_PTB);
            this.Controls.Add(this._private_L);
            this.Controls.Add(this._oldVersion_CB);
            this.Controls.Add(this.label1);
            this.ForeColor = Color.White;
            this.MaximumSize = new Size(300, 55);
            this.MinimumSize = new Size(300, 55);
            this.Name = "DatabaseMigrationToolControl";
            this.Size = new Size(300, 55);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }

}
