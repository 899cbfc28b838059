/*
 * Shows a dialog for creating a user or editing an existing one, with a username, a list of
 * passwords and four timeout settings, and for deleting that user's file. The constructor fills
 * the controls from the given user, or leaves them blank when the user is null. The OK handler
 * checks the input and merges it into the user object, adding a log entry for each changed part.
 * It then saves the user and sets the window's result. Both OK and delete locate the user's file
 * by the hash of the username plus ".pku" in the database directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Calbezo.Apps.PassKey.Controls;
using Calbezo.Apps.PassKey.Database;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.Forms
{
    public class UserSettingsControl : UserControl, IYWindow
    {
        /// <summary>
        /// Null while a new user is being created; the OK handler assigns it once the new user is
        /// built.
        /// </summary>
        private User _user;
        private readonly UserServicesControl _parent;

        private Label label1;
        private TextBox _username_TB;
        private Button _ok_B;
        private Button _deleteUser_B;
        private Button _addPassword_B;
        private PasswordContainerControl _passwords_PC;
        private Label label2;
        private NumericUpDown _passwordTimeout_NUD;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private NumericUpDown _logoutTimeout_NUD;
        private Label label3;
        private Label label5;
        private NumericUpDown _cleaningClipboardTimeout_NUD;
        private Label label4;
        private NumericUpDown _qrCodeDuration_NUD;
        private Label label6;

        public Icon Icon => Calbezo.Apps.PassKey.Properties.Resources.Icon;

        private YWindow _window = null;
        /// <summary>
        /// Looks up the hosting window from this control the first time it is read, and again
        /// whenever the cached one has been disposed.
        /// </summary>
        public YWindow Window
        {
            get
            {
                if (_window == null || _window.IsDisposed)
                {
                    _window = YWindow.FromControl(this);
                }
                return _window;
            }
            set
            {
                if (_window != value)
                {
                    _window = value;
                }
            }
        }

        private IContainer components = null;

        public UserSettingsControl(UserServicesControl parent, User user)
        {
            InitializeComponent();
            Text = MainControl.AppTitle + " - Settings";
            _parent = parent;
            _user = user;
            // When editing an existing user, the username cannot be edited and the delete button
            // is shown; when creating one, the username is editable and delete is hidden.
            _username_TB.ReadOnly = _deleteUser_B.Visible = _user != null;
            if (_user != null)
            {
                _username_TB.Text = _user.Username;
                _username_TB.Select(_username_TB.Text.Length, 0);
                
                _passwords_PC.AddRange(_user.Passwords);
                
                _passwordTimeout_NUD.Value = _user.PasswordsTimeout;
                _logoutTimeout_NUD.Value = _user.LogoutTimeout;
                _cleaningClipboardTimeout_NUD.Value = _user.CleaningClipboardTimeout;
                // The user stores the QR code duration in milliseconds and the box shows seconds,
                // so 2500 displays as 2.5.
                _qrCodeDuration_NUD.Value = (decimal)_user.QrCodeDuration / 1000;
            }
            else
            {
                // A new user starts with one blank password field, which the OK handler rejects
                // until it is filled.
                _passwords_PC.Add("");
            }

            _addPassword_B.Click += _addPassword_B_Click;
            _deleteUser_B.Click += _deleteUser_B_Click;
            _ok_B.Click += _ok_B_Click;
        }

        private void _addPassword_B_Click(object sender, EventArgs e)
        {
            _passwords_PC.Add("");
        }

        private void _deleteUser_B_Click(object sender, EventArgs e)
        {
            // Short-circuits to return when there is no user or parent, or when either of the two
            // confirmations gets any answer but Yes.
            if (_user == null || _parent == null || YUserInteract.Alert("Are you sure you want to delete the user '" + _user.Username + "' ?\nAll credentials for all accounts and services will be permanently lost.", "Warning", MessageBoxButtons.YesNo) != DialogResult.Yes ||
                YUserInteract.Alert("Please confirm your choice to delete all informations and credentials for the user '" + _user.Username + "'.", "Warning", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            string userFile = Path.Combine(MainControl.DatabaseDirectory, _user.Username.GetCalbezoHash() + ".pku");
            if (File.Exists(userFile))
            {
                File.Delete(userFile);
            }
            // The file is gone at this point, so the parent is asked to log out before the window
            // closes.
            _parent.TryToLogout(true);
            Window.Close();
        }

        private void _ok_B_Click(object sender, EventArgs e)
        {
            string username = _username_TB.Text;
            // Checks run in order and stop at the first failure, leaving the dialog open with
            // nothing changed.
            if (username.IsNullOrWhiteSpace())
            {
                YUserInteract.Alert("Username cannot be empty.", "Error");
            }
            else if (_passwords_PC.Passwords.Count == 0)
            {
                YUserInteract.Alert("You should set at least one Password.", "Error");
            }
            else if (_passwords_PC.Passwords.Any(x => string.IsNullOrWhiteSpace(x.Password)))
            {
                YUserInteract.Alert("None of the passwords should be empty.", "Error");
            }
            else
            {
                // A user's file is named after the hash of the username plus ".pku". If no file
                // matches, userFile is null and File.Exists returns false.
                string userFile = Directory.GetFiles(MainControl.DatabaseDirectory, username.GetCalbezoHash() + ".pku", SearchOption.TopDirectoryOnly).FirstOrDefault();

                if (File.Exists(userFile))
                {
                    // Creating a user whose hashed name already has a file is refused.
                    if (_user == null)
                    {
                        YUserInteract.Alert("Username '" + username + "' already exists.", "Error");
                        return;
                    }
                    else
                    {
                        // When editing, a matching file must carry the current user's own hash as
                        // its name, or the save is refused.
                        string userHash = _user.Username.GetCalbezoHash();
                        if (userHash != Path.GetFileNameWithoutExtension(userFile))
                        {
                            YUserInteract.Alert("Cannot connect the user '" + username + "'.", "Error");
                            return;
                        }
                    }
                }

                // Passwords are taken in the order the container lists them; index i here lines up
                // with index i of the user's passwords.
                string[] passwords = _passwords_PC.Passwords.Select(x => x.Password).ToArray();

                if (_user == null)
                {
                    // HashedPasswords holds the username at index 0, followed by the slow hash of
                    // each password at index i + 1.
                    _user = new User()
                    {
                        Passwords = passwords,
                        HashedPasswords = (new string[] { username }).Concat(passwords.Select(x => x.GetSlowCalbezoHash(MainControl.GlobalTimeFactor))).ToArray(),
                        UserLogs = new UserLogs(username.GetCalbezoHash(), username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor))
                    };
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "New user added");
                }
                // Gives a user loaded without a log a new one, so the AddLog calls below have a
                // target.
                if (_user.UserLogs == null)
                {
                    _user.UserLogs = new UserLogs(username.GetCalbezoHash(), username.GetCalbezoHash().GetSlowCalbezoHash(MainControl.GlobalTimeFactor));
                }
                if (_user.Username != username)
                {
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "Username changed");
                    // Index 0 of HashedPasswords holds the plain username, so a rename only
                    // replaces that slot.
                    _user.HashedPasswords[0] = username;
                }
                List<string> userPasswords = _user.Passwords.ToList();
                List<string> hashedPasswords = _user.HashedPasswords.ToList();
                // A change in count alone marks the passwords as changed. For example, going from
                // 2 to 3 passwords sets this to true even if the first two are unchanged.
                bool change = passwords.Length != userPasswords.Count;
                for (int i = 0; i < passwords.Length; ++i)
                {
                    // Positions that exist in both lists are rehashed only when the text differs;
                    // positions past the old count are appended with a new hash.
                    if (i < userPasswords.Count)
                    {
                        if (passwords[i] != userPasswords[i])
                        {
                            change = true;
                            userPasswords[i] = passwords[i];
                            hashedPasswords[i + 1] = passwords[i].GetSlowCalbezoHash(MainControl.GlobalTimeFactor);
                        }
                    }
                    else
                    {
                        userPasswords.Add(passwords[i]);
                        hashedPasswords.Add(passwords[i].GetSlowCalbezoHash(MainControl.GlobalTimeFactor));
                    }
                }
                // Trailing entries are removed from the end so the remaining indices stay valid.
                // For example, going from 3 passwords to 1 removes userPasswords[2] and
                // hashedPasswords[3], then userPasswords[1] and hashedPasswords[2].
                for (int i = userPasswords.Count - 1; i >= passwords.Length; --i)
                {
                    userPasswords.RemoveAt(i);
                    hashedPasswords.RemoveAt(i + 1);
                }
                // Passwords, hashes and their log entry are written back only when a password was
                // edited, added or removed.
                if (change)
                {
                    _user.Passwords = userPasswords.ToArray();
                    _user.HashedPasswords = hashedPasswords.ToArray();
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "Passwords changed");
                }
                // Mono's NumericUpDown can miss an edit of one keystroke, so each box first takes
                // the number it shows.
                foreach (var box in new[] { _passwordTimeout_NUD, _logoutTimeout_NUD, _cleaningClipboardTimeout_NUD, _qrCodeDuration_NUD })
                    if (decimal.TryParse(box.Text, out var shown))
                        box.Value = Math.Min(box.Maximum, Math.Max(box.Minimum, shown));
                // Each setting is compared on its own and logged before it is overwritten, so only
                // the settings that changed get a log entry.
                if (_user.PasswordsTimeout != _passwordTimeout_NUD.Value)
                {
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "Password Timeout changed");
                    _user.PasswordsTimeout = (int)_passwordTimeout_NUD.Value;
                }
                if (_user.LogoutTimeout != _logoutTimeout_NUD.Value)
                {
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "Login Timeout changed");
                    _user.LogoutTimeout = (int)_logoutTimeout_NUD.Value;
                }
                if (_user.CleaningClipboardTimeout != _cleaningClipboardTimeout_NUD.Value)
                {
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "Clipboard Timeout changed");
                    _user.CleaningClipboardTimeout = (int)_cleaningClipboardTimeout_NUD.Value;
                }
                // The box's seconds are scaled back to milliseconds for the comparison and the
                // stored value; 2.5 seconds becomes 2500.
                if (_user.QrCodeDuration != _qrCodeDuration_NUD.Value * 1000)
                {
                    _user.UserLogs.AddLog(username.GetCalbezoHash(), "QrCode duration changed");
                    _user.QrCodeDuration = (int)(_qrCodeDuration_NUD.Value * 1000);
                }
                // The user is saved and the parent's timer is reset before the result is set; the
                // dialog only ends with OK after a save.
                _user.Save();
                _parent?.ResetTimer();
                Window.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Called with no user, this opens the dialog in creation mode. It returns the hosting
        /// window's dialog result, which the OK handler sets to OK.
        /// </summary>
        public static DialogResult ShowUserDialog(UserServicesControl parent = null, User user = null)
        {
            return YWindow.FromControl(new UserSettingsControl(parent, user)).ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs: username and passwords on the first, and the four numeric settings on
        /// the second. The password and logout boxes allow up to 999, the clipboard box up to 9999,
        /// and the QR code box up to 10 with one decimal place. Each minimum stays at the
        /// NumericUpDown default of 0, which the labels describe as disabling the option.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            _username_TB = new TextBox();
            _ok_B = new Button();
            _deleteUser_B = new Button();
            _addPassword_B = new Button();
            _passwords_PC = new PasswordContainerControl();
            label2 = new Label();
            _passwordTimeout_NUD = new NumericUpDown();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            _qrCodeDuration_NUD = new NumericUpDown();
            label6 = new Label();
            label5 = new Label();
            _cleaningClipboardTimeout_NUD = new NumericUpDown();
            label4 = new Label();
            _logoutTimeout_NUD = new NumericUpDown();
            label3 = new Label();
            ((ISupportInitialize)_passwordTimeout_NUD).BeginInit();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            ((ISupportInitialize)_qrCodeDuration_NUD).BeginInit();
            ((ISupportInitialize)_cleaningClipboardTimeout_NUD).BeginInit();
            ((ISupportInitialize)_logoutTimeout_NUD).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 8);
            label1.Name = "label1";
            label1.Size = new Size(66, 15);
            label1.TabIndex = 0;
            label1.Text = "Username :";
            // 
            // _username_TB
            // 
            _username_TB.BackColor = Color.Black;
            _username_TB.ForeColor = Color.White;
            _username_TB.Location = new Point(78, 5);
            _username_TB.Name = "_username_TB";
            _username_TB.Size = new Size(269, 23);
            _username_TB.TabIndex = 1;
            // 
            // _ok_B
            // 
            _ok_B.FlatStyle = FlatStyle.Flat;
            _ok_B.Location = new Point(372, 298);
            _ok_B.Name = "_ok_B";
            _ok_B.Size = new Size(75, 23);
            _ok_B.TabIndex = 4;
            _ok_B.Text = "OK";
            _ok_B.UseVisualStyleBackColor = true;
            // 
            // _deleteUser_B
            // 
            _deleteUser_B.FlatStyle = FlatStyle.Flat;
            _deleteUser_B.Location = new Point(353, 4);
            _deleteUser_B.Name = "_deleteUser_B";
            _deleteUser_B.Size = new Size(75, 23);
            _deleteUser_B.TabIndex = 5;
            _deleteUser_B.Text = "Delete user";
            _deleteUser_B.UseVisualStyleBackColor = true;
            // 
            // _addPassword_B
            // 
            _addPassword_B.FlatStyle = FlatStyle.Flat;
            _addPassword_B.Location = new Point(330, 228);
            _addPassword_B.Name = "_addPassword_B";
            _addPassword_B.Size = new Size(98, 23);
            _addPassword_B.TabIndex = 7;
            _addPassword_B.Text = "Add Password";
            _addPassword_B.UseVisualStyleBackColor = true;
            // 
            // _passwords_PC
            // 
            _passwords_PC.AutoScroll = true;
            _passwords_PC.BorderStyle = BorderStyle.FixedSingle;
            _passwords_PC.Location = new Point(6, 34);
            _passwords_PC.Name = "_passwords_PC";
            _passwords_PC.Size = new Size(422, 188);
            _passwords_PC.TabIndex = 8;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 12);
            label2.Name = "label2";
            label2.Size = new Size(409, 15);
            label2.TabIndex = 9;
            label2.Text = "Remind you to update your passwords that are                    months or older. *";
            // 
            // _passwordTimeout_NUD
            // 
            _passwordTimeout_NUD.BackColor = Color.Black;
            _passwordTimeout_NUD.ForeColor = Color.White;
            _passwordTimeout_NUD.Location = new Point(265, 10);
            _passwordTimeout_NUD.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            _passwordTimeout_NUD.Name = "_passwordTimeout_NUD";
            _passwordTimeout_NUD.Size = new Size(45, 23);
            _passwordTimeout_NUD.TabIndex = 10;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location = new Point(3, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(444, 289);
            tabControl1.TabIndex = 11;
            // 
            // tabPage1
            // 
            tabPage1.BackColor = Color.Black;
            tabPage1.Controls.Add(_passwords_PC);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(_username_TB);
            tabPage1.Controls.Add(_addPassword_B);
            tabPage1.Controls.Add(_deleteUser_B);
            tabPage1.ForeColor = Color.White;
            tabPage1.Location = new Point(4, 24);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(436, 261);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Username and Passwords";
            // 
            // tabPage2
            // 
            tabPage2.BackColor = Color.Black;
            tabPage2.Controls.Add(_qrCodeDuration_NUD);
            tabPage2.Controls.Add(label6);
            tabPage2.Controls.Add(label5);
            tabPage2.Controls.Add(_cleaningClipboardTimeout_NUD);
            tabPage2.Controls.Add(label4);
            tabPage2.Controls.Add(_logoutTimeout_NUD);
            tabPage2.Controls.Add(label3);
            tabPage2.Controls.Add(_passwordTimeout_NUD);
            tabPage2.Controls.Add(label2);
            tabPage2.ForeColor = Color.White;
            tabPage2.Location = new Point(4, 24);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(436, 261);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Account settings";
            // 
            // _qrCodeDuration_NUD
            // 
            _qrCodeDuration_NUD.BackColor = Color.Black;
            _qrCodeDuration_NUD.DecimalPlaces = 1;
            _qrCodeDuration_NUD.ForeColor = Color.White;
            _qrCodeDuration_NUD.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            _qrCodeDuration_NUD.Location = new Point(127, 97);
            _qrCodeDuration_NUD.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            _qrCodeDuration_NUD.Name = "_qrCodeDuration_NUD";
            _qrCodeDuration_NUD.Size = new Size(45, 23);
            _qrCodeDuration_NUD.TabIndex = 17;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(6, 99);
            label6.Name = "label6";
            label6.Size = new Size(232, 15);
            label6.TabIndex = 16;
            label6.Text = "Show QrCode during                    seconds. *\r\n";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(6, 237);
            label5.Name = "label5";
            label5.Size = new Size(158, 15);
            label5.TabIndex = 15;
            label5.Text = "* Use 0 to disable the option.";
            // 
            // _cleaningClipboardTimeout_NUD
            // 
            _cleaningClipboardTimeout_NUD.BackColor = Color.Black;
            _cleaningClipboardTimeout_NUD.ForeColor = Color.White;
            _cleaningClipboardTimeout_NUD.Location = new Point(316, 68);
            _cleaningClipboardTimeout_NUD.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            _cleaningClipboardTimeout_NUD.Name = "_cleaningClipboardTimeout_NUD";
            _cleaningClipboardTimeout_NUD.Size = new Size(45, 23);
            _cleaningClipboardTimeout_NUD.TabIndex = 14;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(6, 70);
            label4.Name = "label4";
            label4.Size = new Size(421, 15);
            label4.TabIndex = 13;
            label4.Text = "Clear clipboard if it contains any of your passwords every                    seconds. *\r\n";
            // 
            // _logoutTimeout_NUD
            // 
            _logoutTimeout_NUD.BackColor = Color.Black;
            _logoutTimeout_NUD.ForeColor = Color.White;
            _logoutTimeout_NUD.Location = new Point(84, 39);
            _logoutTimeout_NUD.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            _logoutTimeout_NUD.Name = "_logoutTimeout_NUD";
            _logoutTimeout_NUD.Size = new Size(45, 23);
            _logoutTimeout_NUD.TabIndex = 12;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(6, 41);
            label3.Name = "label3";
            label3.Size = new Size(251, 15);
            label3.TabIndex = 11;
            label3.Text = "Logout after                    minutes of inactivity. *\r\n";
            // 
            // UserSettingsControl
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            Controls.Add(tabControl1);
            Controls.Add(_ok_B);
            ForeColor = Color.White;
            MaximumSize = new Size(450, 325);
            MinimumSize = new Size(450, 325);
            Name = "UserSettingsControl";
            Size = new Size(450, 325);
            ((ISupportInitialize)_passwordTimeout_NUD).EndInit();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            ((ISupportInitialize)_qrCodeDuration_NUD).EndInit();
            ((ISupportInitialize)_cleaningClipboardTimeout_NUD).EndInit();
            ((ISupportInitialize)_logoutTimeout_NUD).EndInit();
            ResumeLayout(false);
        }
    }
}
