/*
 * Runs the main screen of a logged-in user: a filtered list of services, the accounts of the
 * selected service, and editors for both. Loading a selection writes the editors while _locker is
 * held, so the change handlers skip those writes, while user edits go through _info_Changed, which
 * tracks the changed controls and sets the unsaved flags. _abortIfInfoChanged asks about unsaved
 * edits before a selection change, logout or close, and _save writes the editors back into the
 * model, saves the user and logs each change. A one-second timer drives the inactivity logout and
 * the clearing of passwords left in the clipboard, and two hot keys paste the selected username or
 * password. In both lists, index 0 holds a "+ New" placeholder.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

namespace Calbezo.Apps.PassKey.Forms;

public partial class UserServicesControl: UserControl, IYWindow
{
	/// <summary>
	/// Cache for Window; the getter resolves it again from this control whenever it is null or
	/// disposed.
	/// </summary>
	private YWindow? _window = null;

	public Icon Icon => Properties.Resources.Icon;

	public YWindow Window
	{
		get
		{
			if (_window == null || _window.IsDisposed)
				_window = YWindow.FromControl(this);
			return _window;
		}
		set
		{
			if (_window != value)
				_window = value;
		}
	}

	/// <summary>
	/// Created once. _updateControls gives them the current user on each refresh, and _logout gives
	/// them null.
	/// </summary>
	private readonly WarningsControl _warningsControl;
	private readonly LogsControl _logsControl;

	/// <summary>
	/// The control this one returns to: on logout its credentials are reset and it is shown again,
	/// and closing this window closes it.
	/// </summary>
	private readonly MainControl _parent;

	private User? _selectedUser;

	/// <summary>
	/// Password that this control put in the clipboard, or found there, and will clear after
	/// CleaningClipboardTimeout seconds; null when none is tracked.
	/// </summary>
	private string? _passwordToWrite;

	/// <summary>
	/// Indices into the two list boxes: -1 means nothing loaded, 0 the "+ New" placeholder, and 1
	/// or more a real item. _getSelectedService and _getSelectedAccount return null for anything
	/// below 1.
	/// </summary>
	private Int32 _selectedServiceIndex = -1, _selectedAccountIndex = -1;

	private readonly System.Windows.Forms.Timer _timeoutTimer;

	/// <summary>
	/// _lastActionTime starts the inactivity countdown, and _lastClipboardCleaning marks when the
	/// tracked password entered the clipboard.
	/// </summary>
	private DateTime _lastActionTime, _lastClipboardCleaning;

	/// <summary>
	/// Set by _info_Changed: _serviceInfoChanged is true whenever any control has a pending edit,
	/// and _accountInfoChanged only when one of those controls is an account editor.
	/// _reminderChanged flips on each toggle of the checkbox.
	/// </summary>
	private Boolean _serviceInfoChanged = false, _accountInfoChanged = false, _reminderChanged = false;
	/// <summary>
	/// Controls whose value differs from the loaded service or account. They feed both the unsaved
	/// flags and the per-field log entries written by _save.
	/// </summary>
	private readonly List<Control> _controlChanged;
	private readonly Control[] _accountControls;

	/// <summary>
	/// Deletions are saved at once but logged only by the next _save, which empties these lists.
	/// </summary>
	private readonly List<Service> _removedServices;
	private readonly List<Account> _removedAccounts;

	/// <summary>
	/// While locked, the selection, filter and change handlers return early, so values written by
	/// code are not taken as user edits.
	/// </summary>
	private readonly YLocker _locker;

	private readonly Int32 _autoLoginHotkeyId = 0, _autoPasswordHotkeyId = 0;

	/// <summary>
	/// An editor gets _infoChangedColor while its value differs from the stored one, and
	/// _infoNotChangedColor again when it matches.
	/// </summary>
	private readonly Color _infoChangedColor = Color.DarkGray, _infoNotChangedColor = Color.Black;

	/// <summary>
	/// Builds the warnings and logs windows, wires every editor to _info_Changed and registers
	/// Ctrl+Shift+L and Ctrl+Shift+P, keeping their ids so they can be unregistered on close.
	/// </summary>
	public UserServicesControl(MainControl parent)
	{
		InitializeComponent();
		// No user is set yet, so this title is the bare application title.
		Text = _getTitle();

		_parent = YNullReferenceException.CheckNull(parent, nameof(parent));

		_warningsControl = new(this);
		_warningsControl.Window.TopMost = true;

		_logsControl = new();
		_logsControl.Window.TopMost = true;

		_accountControls = new Control[] { _accountLabel_TB, _username_TB, _password_PTB, _phoneNumber_TB, _secondaryMail_TB, _accountNotes_TB, _remind_CKB };

		_controlChanged = new();

		_removedServices = new();
		_removedAccounts = new();

		_locker = new();

		// The timer is not started here; SetUser starts it, and each tick refreshes the countdown
		// in Text.
		_timeoutTimer = new() { Interval = 1000 };
		_timeoutTimer.Tick += _timeoutTimer_Tick;

		_accounts_LB.SelectedIndexChanged += _accounts_LB_SelectedIndexChanged;
		_services_LB.SelectedIndexChanged += _services_LB_SelectedIndexChanged;

		_serviceName_TB.TextChanged += _info_Changed;
		_serviceUrl_TB.TextChanged += _info_Changed;
		_serviceNotes_TB.TextChanged += _info_Changed;

		_accountLabel_TB.TextChanged += _info_Changed;
		_username_TB.TextChanged += _info_Changed;
		_password_PTB.TextChanged += _info_Changed;
		_phoneNumber_TB.TextChanged += _info_Changed;
		_secondaryMail_TB.TextChanged += _info_Changed;
		_accountNotes_TB.TextChanged += _info_Changed;
		_remind_CKB.CheckedChanged += _info_Changed;
		_password_PTB.GotFocus += _password_PTB_GotFocus;
		_password_PTB.LostFocus += _password_PTB_LostFocus;

		_serviceFilter_TB.TextChanged += _filter_TB_TextChanged;
		_identifierFilter_TB.TextChanged += _filter_TB_TextChanged;
		_textFilter_TB.TextChanged += _filter_TB_TextChanged;

		_clear_B.Click += _clear_B_Click;

		_usernameQrCode_B.Click += _qrCode_B_Click;
		_passwordQrCode_B.Click += _qrCode_B_Click;
		_copy_B.Click += _copy_B_Click;
		_openUrl_B.Click += _openUrl_B_Click;
		_deleteAccount_B.Click += _deleteAccount_B_Click;
		_deleteService_B.Click += _deleteService_B_Click;

		_autoLoginHotkeyId = YHotKeyManager.RegisterHotKey(Keys.L, KeyModifiers.Control | KeyModifiers.Shift);
		_autoPasswordHotkeyId = YHotKeyManager.RegisterHotKey(Keys.P, KeyModifiers.Control | KeyModifiers.Shift);
		YHotKeyManager.HotKeyPressed += _hotKeyManager_HotKeyPressed;

		HandleCreated += _handleCreated;
	}

	/// <summary>
	/// Hooks the closing and visibility events of the window returned by Window once the control
	/// has a handle, not in the constructor.
	/// </summary>
	private void _handleCreated(Object? sender, EventArgs e)
	{
		Window.FormClosing += _userForm_FormClosing;
		Window.VisibleChanged += _containingForm_VisibleChanged;
	}

	/// <summary>
	/// Restarts both the inactivity countdown and the clipboard hold time. _info_Changed calls it
	/// on every change event, even those raised by code under the lock.
	/// </summary>
	public void ResetTimer() =>
		_lastActionTime = _lastClipboardCleaning = DateTime.Now;

	/// <summary>
	/// Null is ignored. Otherwise the timer is restarted and the user is loaded with the
	/// expired-password prompt enabled.
	/// </summary>
	public void SetUser(User user)
	{
		if (user == null)
			return;

		_timeoutTimer.Stop();
		_timeoutTimer.Start();

		_selectedUser = user;

		_loadSelectedUser(true);

		Text = _getTitle();
	}

	/// <summary>
	/// Selecting the item runs _services_LB_SelectedIndexChanged unless the lock is held, so
	/// unsaved edits are asked about first.
	/// </summary>
	public void SetService(Service service)
	{
		if (service == null)
			return;

		_services_LB.SelectedItem = service;
	}

	public void SetAccount(Account account)
	{
		if (account == null)
			return;

		_accounts_LB.SelectedItem = account;
	}

	/// <summary>
	/// Hides the window and stops the timer before asking about unsaved edits, and shows both again
	/// if the user cancels or a chosen save is refused.
	/// </summary>
	public void TryToLogout(Boolean allowCancel = true)
	{
		_timeoutTimer.Stop();
		Window.Hide();

		if (!_abortIfInfoChanged(allowCancel))
			_logout();
		else
		{
			Window.Show();
			_timeoutTimer.Start();
		}
	}

	/// <summary>
	/// Example: with LogoutTimeout 5 and 130 seconds since the last action, sec = 300 - 130 = 170,
	/// a TimeSpan of 2 min 50 s shown as "Time left : 02:50". With a timeout of 0, only the
	/// username is added.
	/// </summary>
	private String _getTitle()
	{
		if (_selectedUser == null)
			return MainControl.AppTitle;

		if (_selectedUser.LogoutTimeout > 0)
		{
			var timeSpan = (DateTime.Now - _lastActionTime);
			var sec = _selectedUser.LogoutTimeout * 60 - (Int32)timeSpan.TotalSeconds;
			var t = new TimeSpan(0, sec / 60, sec % 60);
			return MainControl.AppTitle + $" - Username : {_selectedUser.Username} - Time left : {(Int32)t.TotalMinutes:00}:{t:ss}";
		}

		return MainControl.AppTitle + $" - Username : {_selectedUser.Username}";
	}

	/// <summary>
	/// Index 0, the placeholder, maps to null just like an out-of-range index, so callers treat
	/// null as "new item".
	/// </summary>
	private Service? _getSelectedService() =>
		_selectedServiceIndex <= 0 || _selectedServiceIndex >= _services_LB.Items.Count ? null : _services_LB.Items[_selectedServiceIndex] as Service;
	private Account? _getSelectedAccount() =>
		_selectedAccountIndex <= 0 || _selectedAccountIndex >= _accounts_LB.Items.Count ? null : _accounts_LB.Items[_selectedAccountIndex] as Account;

	/// <summary>
	/// Runs on every tick and throws if no user is set.
	/// </summary>
	private void _checkLogoutTimeout()
	{
		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		Text = _getTitle();

		// LogoutTimeout is in minutes, 0 turning it off. The log entry says "with saving changes";
		// _abortIfInfoChanged rewrites it if the user declines to save.
		if (_selectedUser.LogoutTimeout > 0 && (DateTime.Now - _lastActionTime).TotalMinutes >= _selectedUser.LogoutTimeout)
		{
			_selectedUser.UserLogs.AddLog(_selectedUser.UserId, "Login timeout reached with saving changes");
			// Passing false leaves out the Cancel button, so the user cannot put off the timeout
			// by cancelling.
			TryToLogout(false);
		}
	}

	/// <summary>
	/// Three cases on each tick. Clipboard text that matches no stored password ends the tracking.
	/// A matching text not yet tracked becomes tracked and its hold time restarts, so a password
	/// copied from anywhere is caught too. The same text held for at least CleaningClipboardTimeout
	/// seconds is cleared: with 30, a password copied at t = 0 s goes on the first tick at or after
	/// t = 30 s.
	/// </summary>
	private void _checkCleaningClipboardTimeout()
	{
		if (_selectedUser == null ||
			_selectedUser.UserLogs == null ||
			_selectedUser.CleaningClipboardTimeout <= 0)
			return;

		var clipboard = Clipboard.GetText();

		if (!_selectedUser.Services.Any(x =>
			x.Accounts.Any(y =>
			y.Password == clipboard)))
			_passwordToWrite = null;
		else if (clipboard != _passwordToWrite)
		{
			_passwordToWrite = clipboard;
			_lastClipboardCleaning = DateTime.Now;
		}
		else if ((DateTime.Now - _lastClipboardCleaning).TotalSeconds >= _selectedUser.CleaningClipboardTimeout)
		{
			Clipboard.Clear();
			_passwordToWrite = null;
		}
	}

	/// <summary>
	/// Takes the tracked password back. It is returned, and the clipboard cleared, only if the
	/// clipboard still holds it; otherwise it is forgotten and null is returned, with the clipboard
	/// left as is. Either way nothing is tracked afterwards.
	/// </summary>
	private String? _getPasswordToWrite()
	{
		if (String.IsNullOrWhiteSpace(_passwordToWrite)) return null;

		var t = Clipboard.GetText();
		if (t != _passwordToWrite)
		{
			_passwordToWrite = null;
			return null;
		}

		Clipboard.Clear();
		_passwordToWrite = null;
		return t;
	}

	/// <summary>
	/// First withdraws any previously tracked password from the clipboard. Then, only if an account
	/// is selected and the text is not blank, it copies the new password, tracks it and logs
	/// "Password copied" for that account.
	/// </summary>
	private void _setPasswordToWrite(String passwordToWrite)
	{
		var selectedAccount = _getSelectedAccount();

		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		_lastClipboardCleaning = DateTime.Now;
		_getPasswordToWrite();

		if (selectedAccount == null ||
			String.IsNullOrWhiteSpace(passwordToWrite))
			return;

		_passwordToWrite = passwordToWrite;
		Clipboard.SetText(_passwordToWrite);

		_selectedUser.UserLogs.AddLog(selectedAccount.AccountId, "Password copied");
	}

	/// <summary>
	/// Sends Ctrl+V to the active application, with 200 ms pauses around it. The text stays in the
	/// clipboard afterwards. Null or empty text does nothing.
	/// </summary>
	private static void _pasteText(String text)
	{
		if (String.IsNullOrEmpty(text)) return;

		Clipboard.SetText(text);
		SendKeys.Flush();
		Thread.Sleep(200);
		SendKeys.Send("^v");
		Thread.Sleep(200);
		SendKeys.Flush();
	}
	/// <summary>
	/// Writes the editors back into the model. An existing account or service is updated and then
	/// removed and reinserted at the same index so the list redraws its text. A new account is
	/// built first but joins its service only once the service exists, and a new service goes to
	/// index 1, just after the placeholder. Returns false without saving when a check refuses.
	/// </summary>
	private Boolean _save()
	{
		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		var canSaveService = _canSaveService();
		var canSaveAccount = _canSaveAccount();
		// Nothing is saved when the service, or an account that was typed in, is refused.
		if (!canSaveService || !canSaveAccount && _accountInfoChanged)
			return false;
		var account = _getSelectedAccount();
		var addAccount = canSaveAccount && account == null;
		if (canSaveAccount)
		{
			_accountInfoChanged = false;
			if (account != null)
			{
				// Unchecking sets the tick to 0. A checked box restamps LastUpdate only when it
				// was toggled or the password changed, so other edits keep the earlier update
				// time.
				if (!_remind_CKB.Checked)
					account.LastUpdateTick = 0;
				else if (_reminderChanged || account.Password != _password_PTB.Text)
					account.LastUpdate = DateTime.Now;
				_reminderChanged = false;
				account.Label = _accountLabel_TB.Text;
				account.Username = _username_TB.Text;
				account.Password = _password_PTB.Text;
				account.Notes = _accountNotes_TB.Text;
				account.PhoneNumber = _phoneNumber_TB.Text;
				account.SecondaryMail = _secondaryMail_TB.Text;

				_locker.Lock();
				_accounts_LB.Items.RemoveAt(_selectedAccountIndex);
				_accounts_LB.Items.Insert(_selectedAccountIndex, account);
				_locker.Unlock();
			}
			else
			{
				account = new()
				{
					Label = _accountLabel_TB.Text,
					Notes = _accountNotes_TB.Text,
					Username = _username_TB.Text,
					Password = _password_PTB.Text,
					PhoneNumber = _phoneNumber_TB.Text,
					SecondaryMail = _secondaryMail_TB.Text,

					LastUpdateTick = _remind_CKB.Checked ? DateTime.Now.Ticks : 0
				};
			}
		}

		var service = _getSelectedService();
		var addService = canSaveService && service == null;
		if (canSaveService)
		{
			_serviceInfoChanged = false;
			if (service != null)
			{
				service.ServiceName = _serviceName_TB.Text;
				service.ServiceUrl = _serviceUrl_TB.Text;
				service.ServiceNotes = _serviceNotes_TB.Text;

				_locker.Lock();
				_services_LB.Items.RemoveAt(_selectedServiceIndex);
				_services_LB.Items.Insert(_selectedServiceIndex, service);
				_locker.Unlock();
			}
			else
			{
				service = new()
				{
					ServiceName = _serviceName_TB.Text,
					ServiceUrl = _serviceUrl_TB.Text,
					ServiceNotes = _serviceNotes_TB.Text,
					UserId = _selectedUser.UserId
				};

				_selectedUser.Services.Add(service);
				_services_LB.Items.Insert(1, service);
				_selectedServiceIndex = 1;
			}

			// A new account joins the service here, at list index 1. An existing account is
			// already in Accounts and is skipped.
			if (canSaveAccount && account != null && !service.Accounts.Contains(account))
			{
				service.Accounts.Add(account);
				_accounts_LB.Items.Insert(1, account);
				_selectedAccountIndex = 1;
			}

			// The item is reselected under the lock, and the handler is then called directly to
			// reload the editors from the saved objects. Its flags were cleared above, so
			// _abortIfInfoChanged inside it finds nothing to ask about.
			_locker.Lock();
			_services_LB.SelectedItem = service;
			_locker.Unlock();

			_services_LB_SelectedIndexChanged(null, null);
			if (canSaveAccount)
			{
				_locker.Lock();
				_accounts_LB.SelectedItem = account;
				_locker.Unlock();
				_accounts_LB_SelectedIndexChanged(null, null);
			}
		}

		// This is where a new account gets its ServiceId, after the service is created.
		if (account != null && service != null)
			account.ServiceId = service.ServiceId;

		// Keeps the user's services in name order before the user is saved.
		_selectedUser.Services.Sort((x, y) => x.ServiceName.CompareTo(y.ServiceName));
		_selectedUser.Save();

		var log = "";

		// Service editors are told apart by a Name containing "service". A new service gets a
		// single "Service added" entry instead of one entry per field.
		if (service != null)
			foreach (var control in _controlChanged
				.Where(x => x.Name.ToLower().Contains("service")))
			{
				if (addService)
				{
					_selectedUser.UserLogs.AddLog(service.ServiceId, "Service added");
					break;
				}
				if (control == _serviceName_TB) log = "Service Name changed";
				else if (control == _serviceUrl_TB) log = "Service Url changed";
				else if (control == _serviceNotes_TB) log = "Service Notes changed";
				_selectedUser.UserLogs.AddLog(service.ServiceId, log);
			}

		log = "";

		// Every other changed control is an account editor; a new account likewise logs only
		// "Account added".
		if (account != null)
			foreach (var control in _controlChanged
				.Where(x => !x.Name.ToLower().Contains("service")))
			{
				if (addAccount)
				{
					_selectedUser.UserLogs.AddLog(account.AccountId, "Account added");
					break;
				}
				if (control == _accountLabel_TB) log = "Account Label changed";
				else if (control == _username_TB) log = "Account Username changed";
				else if (control == _password_PTB) log = "Account Password changed";
				else if (control == _phoneNumber_TB) log = "Account Phone Number changed";
				else if (control == _secondaryMail_TB) log = "Account Secondary Mail changed";
				else if (control == _accountNotes_TB) log = "Account Notes changed";
				else if (control == _remind_CKB) log = "Account Reminder changed";
				_selectedUser.UserLogs.AddLog(account.AccountId, log);
			}

		_controlChanged.Clear();

		// Services and accounts deleted since the last save are logged here.
		foreach (var removedService in _removedServices)
			_selectedUser.UserLogs.AddLog(removedService.ServiceId, "Service '" + removedService.ServiceName + "' removed");
		_removedServices.Clear();

		foreach (var removedAccount in _removedAccounts)
		{
			log = $"Account '{removedAccount}' removed";
			// If the removed account's service no longer exists, the shorter message is kept.
			var accountService = _selectedUser.Services.FirstOrDefault(x => x.ServiceId == removedAccount.ServiceId);
			if (accountService != null)
				log = $"Account '{removedAccount}' from Service '{accountService.ServiceName}' removed";
			_selectedUser.UserLogs.AddLog(removedAccount.AccountId, log);
		}
		_removedAccounts.Clear();

		Text = _getTitle();

		_updateControls(false);

		YUserInteract.Inform("Changend informations have been saved successfully.", "Success");

		return true;
	}

	/// <summary>
	/// Refreshes both child windows for the current user and sets the warnings menu item. For
	/// example, 2 duplicated and 1 expired passwords give "Show 3 warnings" in red, duplicates
	/// alone give yellow, and no warnings hide the item.
	/// </summary>
	private void _updateControls(Boolean showWarnings)
	{
		_logsControl.SetUser(_selectedUser);
		_warningsControl.SetUser(_selectedUser);
		YNullReferenceException.CheckNull(_warningsControl.DuplicatedPasswords, nameof(_warningsControl.DuplicatedPasswords));
		YNullReferenceException.CheckNull(_warningsControl.ExpiredPasswords, nameof(_warningsControl.ExpiredPasswords));

		showWarningsToolStripMenuItem.Text = $"Show {(_warningsControl.DuplicatedPasswords.Length + _warningsControl.ExpiredPasswords.Length)} warnings";
		showWarningsToolStripMenuItem.Visible = _warningsControl.DuplicatedPasswords.Any() || _warningsControl.ExpiredPasswords.Any();
		showWarningsToolStripMenuItem.ForeColor = _warningsControl.ExpiredPasswords.Any() ? Color.Red : _warningsControl.DuplicatedPasswords.Any() ? Color.Yellow : Color.White;

		if (showWarnings)
		{
			// Only expired passwords raise the prompt; duplicates alone appear only in the menu.
			if (_warningsControl.ExpiredPasswords.Any() && YUserInteract.Ask(
				$"There are {_warningsControl.ExpiredPasswords.Length} expired passwords and {_warningsControl.DuplicatedPasswords.Length} duplicated passwords.\nDo you want to see the details?",
				"Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
				_showWarningsToolStripMenuItem_Click();

			// One-shot timer: on its first tick, 500 ms later, it stops itself and focuses the
			// service filter.
			var t = new System.Windows.Forms.Timer() { Interval = 500 };
			t.Tick += (s, e) =>
			{
				t.Stop();
				_serviceFilter_TB.Focus();
			};
			t.Start();
		}
	}

	/// <summary>
	/// Username and password are required, and another account of the selected service must not
	/// have the same username (exact, case-sensitive). Errors stay silent when the "+ New Account"
	/// slot is selected with every account field blank, which lets _save store a service alone.
	/// </summary>
	private Boolean _canSaveAccount()
	{
		var showError = true;
		var selectedAccount = _getSelectedAccount();

		if (selectedAccount == null &&
			_accountLabel_TB.Text.IsNullOrWhiteSpace() &&
			_username_TB.Text.IsNullOrWhiteSpace() &&
			_password_PTB.Text.IsNullOrWhiteSpace() &&
			_phoneNumber_TB.Text.IsNullOrWhiteSpace() &&
			_secondaryMail_TB.Text.IsNullOrWhiteSpace() &&
			_accountNotes_TB.Text.IsNullOrWhiteSpace())
			showError = false;

		if (_username_TB.Text.IsNullOrWhiteSpace() ||
			_password_PTB.Text.IsNullOrWhiteSpace())
		{
			if (showError)
				YUserInteract.Alert("Account username and password cannot be empty.", "Error", MessageBoxButtons.OK);
			return false;
		}

		var selectedService = _getSelectedService();

		if (selectedService != null &&
			selectedService.Accounts.Any(x =>
			x != selectedAccount &&
			x.Username == _username_TB.Text))
		{
			if (showError)
				YUserInteract.Alert("The '" + _username_TB.Text + "' username already exists on this Service.", "Error", MessageBoxButtons.OK);
			return false;
		}
		return true;
	}

	/// <summary>
	/// No user or a blank name refuses silently. A name equal to another service's name ignoring
	/// case, such as "Mail" against "mail", refuses with an alert.
	/// </summary>
	private Boolean _canSaveService()
	{
		if (_selectedUser == null ||
			_serviceName_TB.Text.IsNullOrWhiteSpace())
			return false;

		if (_selectedUser.Services.Any(x =>
			x != _getSelectedService() &&
			x.ServiceName.ToLower() == _serviceName_TB.Text.ToLower()))
		{
			YUserInteract.Alert("The service named " + _serviceName_TB.Text + " already exists.", "Error", MessageBoxButtons.OK);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true when the caller must stop: the user cancelled, or chose to save and the save
	/// was refused. With source _services_LB, the service flag decides, and it is set for any
	/// pending edit. With _accounts_LB, the account flag decides, and with null, either flag.
	/// </summary>
	private Boolean _abortIfInfoChanged(Boolean allowCancel = true, ListBox? source = null)
	{
		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		if (source == _services_LB && _serviceInfoChanged
			|| source == _accounts_LB && _accountInfoChanged
			|| source == null && _serviceInfoChanged
			|| source == null && _accountInfoChanged)
		{
			var d = YUserInteract.Alert("Some informations have been changed without saving.\nDo you want to save these changes?\nElse you wil lose all changes you made on this Service/Account.", "Warning", allowCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo);
			var clicked = source?.SelectedItem;
			// Puts back the previous selection under the lock, undoing the click that raised the
			// handler.
			if (d == DialogResult.Cancel || (d == DialogResult.Yes && !_save()))
			{
				_locker.Lock();
				if (source == null || source == _services_LB)
				{
					_services_LB.SelectedIndex = _selectedServiceIndex;
				}
				if (source == null || source == _accounts_LB)
				{
					_accounts_LB.SelectedIndex = _selectedAccountIndex;
				}
				_locker.Unlock();

				return true;
			}

			// Saving selects the saved items again, so the one clicked is selected back.
			if (source != null)
			{
				_locker.Lock();
				source.SelectedItem = clicked;
				_locker.Unlock();
			}

			// Only when the user answered No, a returned timeout log entry gets a new LogId from
			// the current ticks and the reworded message, and the logs are saved.
			var l = _selectedUser.UserLogs.GetCurrentLoginTimeoutLog(_selectedUser.UserId);
			if (l != null && d == DialogResult.No)
			{
				l.LogId = DateTime.Now.Ticks;
				l.LogMessage = l.LogMessage.Replace(" with saving changes", " without saving changes");
				_selectedUser.UserLogs.Save();
			}

			// The account flag and the dropped account edits are always cleared here, but the
			// service flag and the service edits only when leaving a service or closing.
			_accountInfoChanged = false;
			_controlChanged.RemoveAll(x => _accountControls.Contains(x));
			if (source == null || source == _services_LB)
			{
				_serviceInfoChanged = false;
				_controlChanged.Clear();
			}
			Text = _getTitle();
		}
		return false;
	}

	/// <summary>
	/// Rebuilds the service list from the three filters, in name order. A single match is selected
	/// directly; otherwise the placeholder is selected, and through the selection handler an empty
	/// service is loaded. The autocomplete lists are refilled from every account, whatever the
	/// filters.
	/// </summary>
	private void _loadSelectedUser(Boolean showWarnings)
	{
		_lastActionTime = DateTime.Now;
		_clearServices();

		if (_selectedUser == null)
			return;

		var services = _selectedUser.Services
			.Where(x => x.MeetFilterConditions(_serviceFilter_TB.Text, _identifierFilter_TB.Text, _textFilter_TB.Text))
			.OrderBy(x => x.ServiceName)
			.ToArray();
		_selectedServiceIndex = 0;
		_services_LB.Items.AddRange(services);
		// A count of 2 means the placeholder plus exactly one matching service.
		if (_services_LB.Items.Count == 2)
			_services_LB.SelectedIndex = _selectedServiceIndex = 1;
		else
		{
			_selectedServiceIndex = -1;
			_services_LB.SelectedIndex = 0;
		}

		// Usernames, phone numbers and secondary mails of all accounts go into one list without
		// duplicates. The phone box keeps the entries starting with "+", the mail box those
		// containing "@", and the username box all of them.
		var objects = _selectedUser.Services.Select(x => x.Accounts).SelectMany(x => x).Select(x => x.Username).ToList();
		objects.AddRange(_selectedUser.Services.Select(x => x.Accounts).SelectMany(x => x).Select(x => x.PhoneNumber));
		objects.AddRange(_selectedUser.Services.Select(x => x.Accounts).SelectMany(x => x).Select(x => x.SecondaryMail));
		objects = objects.Distinct().ToList();
		_username_TB.AutoCompleteCustomSource.Clear();
		_username_TB.AutoCompleteCustomSource.AddRange(objects.ToArray());
		_phoneNumber_TB.AutoCompleteCustomSource.Clear();
		_phoneNumber_TB.AutoCompleteCustomSource.AddRange(objects.Where(x => x.StartsWith("+")).ToArray());
		_secondaryMail_TB.AutoCompleteCustomSource.Clear();
		_secondaryMail_TB.AutoCompleteCustomSource.AddRange(objects.Where(x => x.Contains('@')).ToArray());

		_updateControls(showWarnings);
	}
	/// <summary>
	/// Fills the service editors under the lock, then lists the accounts that pass the identifier
	/// and text filters, sorted by display text. The first real account is selected, or the
	/// placeholder if all are filtered out. A service with no accounts at all gets no selection and
	/// keeps index 0.
	/// </summary>
	private void _loadSelectedService()
	{
		_clearService();

		var selectedService = _getSelectedService();
		if (selectedService == null)
			return;

		_locker.Lock();
		_serviceNotes_TB.BackColor = _serviceUrl_TB.BackColor = _serviceName_TB.BackColor = _infoNotChangedColor;
		_serviceName_TB.Text = selectedService.ServiceName;
		_serviceNotes_TB.Text = selectedService.ServiceNotes;
		_serviceUrl_TB.Text = selectedService.ServiceUrl;
		_locker.Unlock();

		_selectedAccountIndex = 0;
		var accounts = selectedService.Accounts
			.Where(x => x.MeetFilterConditions(_identifierFilter_TB.Text, _textFilter_TB.Text))
			.OrderBy(x => x.ToString())
			.ToArray();
		_accounts_LB.Items.AddRange(accounts);
		if (selectedService.Accounts.Count == 0)
			return;

		_accounts_LB.SelectedIndex = _selectedAccountIndex = _accounts_LB.Items.Count > 1 ? 1 : 0;
	}

	/// <summary>
	/// Resets _reminderChanged so that the toggles of the checkbox are counted from the stored
	/// state.
	/// </summary>
	private void _loadSelectedAccount()
	{
		_clearAccount();
		_reminderChanged = false;

		var selectedAccount = _getSelectedAccount();
		if (selectedAccount == null)
			return;

		_locker.Lock();
		_accountLabel_TB.BackColor = _username_TB.BackColor = _password_PTB.BackColor = _accountNotes_TB.BackColor = _phoneNumber_TB.BackColor = _secondaryMail_TB.BackColor = _remind_CKB.BackColor = _infoNotChangedColor;
		_accountLabel_TB.Text = selectedAccount.Label;
		_username_TB.Text = selectedAccount.Username;
		_password_PTB.Text = selectedAccount.Password;
		_accountNotes_TB.Text = selectedAccount.Notes;
		_phoneNumber_TB.Text = selectedAccount.PhoneNumber;
		_secondaryMail_TB.Text = selectedAccount.SecondaryMail;
		_remind_CKB.Checked = selectedAccount.LastUpdateTick != 0;
		_locker.Unlock();
	}

	/// <summary>
	/// The clear methods chain down from the service list to the account fields, and each list gets
	/// its placeholder back.
	/// </summary>
	private void _clearServices()
	{
		_selectedServiceIndex = -1;
		_services_LB.Items.Clear();
		_services_LB.Items.Add("+ New Service");
		_clearService();
	}

	private void _clearService()
	{
		_locker.Lock();
		_serviceNotes_TB.Text = _serviceUrl_TB.Text = _serviceName_TB.Text = "";
		_locker.Unlock();
		_clearAccounts();
	}

	private void _clearAccounts()
	{
		_selectedAccountIndex = -1;
		_accounts_LB.Items.Clear();
		_accounts_LB.Items.Add("+ New Account");
		_clearAccount();
	}

	/// <summary>
	/// The tracked password is withdrawn from the clipboard first, so leaving an account also
	/// clears a password copied from it.
	/// </summary>
	private void _clearAccount()
	{
		_locker.Lock();
		_getPasswordToWrite();
		_secondaryMail_TB.Text = _accountNotes_TB.Text = _phoneNumber_TB.Text = _password_PTB.Text = _username_TB.Text = _accountLabel_TB.Text = "";
		_locker.Unlock();
	}

	/// <summary>
	/// Logs the logout and returns to the parent. It then clears the filters, lists and child
	/// windows. _clear_B_Click reloads with a null user, which only empties the lists.
	/// </summary>
	private void _logout()
	{
		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		_selectedUser.UserLogs.AddLog(_selectedUser.UserId, "Logged out");

		_parent.ResetCredentials();
		_parent.Show();
		_selectedUser = null;
		_clear_B_Click();
		_clearServices();
		Text = _getTitle();

		_warningsControl.SetUser(_selectedUser);
		_logsControl.SetUser(_selectedUser);
	}

	/// <summary>
	/// With a QrCodeDuration of 0 nothing is logged or shown. Otherwise the chosen value is logged
	/// and shown as a QR code for QrCodeDuration.
	/// </summary>
	private void _qrCode_B_Click(Object? sender, EventArgs e)
	{
		Account? acc;

		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		if ((acc = _getSelectedAccount()) == null)
			return;

		if (_selectedUser.QrCodeDuration == 0)
			YUserInteract.Inform($"The QrCode feature is deactivated.\nYou can enable it, set the QrCode duration upper than 0 in your User Settings.", "Feature deactivated");
		else if (sender == _usernameQrCode_B)
		{
			_selectedUser.UserLogs.AddLog(acc.AccountId, "Username QrCode shown");
			src.Forms.QrCodeControl.ShowQrCode(acc.Username, _selectedUser.QrCodeDuration);
		}
		else if (sender == _passwordQrCode_B)
		{
			_selectedUser.UserLogs.AddLog(acc.AccountId, "Password QrCode shown");
			src.Forms.QrCodeControl.ShowQrCode(acc.Password, _selectedUser.QrCodeDuration);
		}
	}

	/// <summary>
	/// The filters are cleared under the lock so their three TextChanged events do not each reload;
	/// a single reload follows.
	/// </summary>
	private void _clear_B_Click(Object? sender = null, EventArgs? e = null)
	{
		_locker.Lock();
		_serviceFilter_TB.Text = _identifierFilter_TB.Text = _textFilter_TB.Text = "";
		_serviceFilter_TB.Focus();
		_locker.Unlock();
		_filter_TB_TextChanged(null, null);
	}

	private void _filter_TB_TextChanged(Object? sender = null, EventArgs? e = null)
	{
		if (_locker.IsLocked)
			return;
		_loadSelectedUser(false);
	}

	/// <summary>
	/// _abortIfInfoChanged comes last, so the prompt appears only after every other guard has
	/// passed.
	/// </summary>
	private void _accounts_LB_SelectedIndexChanged(Object? sender = null, EventArgs? e = null)
	{
		var selectedService = _getSelectedService();

		if (_selectedUser == null ||
			selectedService == null ||
			_locker.IsLocked ||
			_accounts_LB.SelectedItem == null ||
			_abortIfInfoChanged(source: _accounts_LB))
			return;

		_selectedAccountIndex = _accounts_LB.SelectedIndex;

		_loadSelectedAccount();
	}

	private void _services_LB_SelectedIndexChanged(Object? sender = null, EventArgs? e = null)
	{
		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));

		if (_locker.IsLocked ||
			_services_LB.SelectedItem == null ||
			_abortIfInfoChanged(source: _services_LB))
			return;

		_selectedServiceIndex = _services_LB.SelectedIndex;

		_loadSelectedService();
	}

	private void _showWarningsToolStripMenuItem_Click(Object? sender = null, EventArgs? e = null) =>
		_warningsControl.Window.Show();

	/// <summary>
	/// Shows the length while the box has focus, for example "Password (12) :".
	/// </summary>
	private void _password_PTB_GotFocus(Object? sender, EventArgs e) =>
		_password_L.Text = $"Password ({_password_PTB.Text.Length}) :";

	private void _password_PTB_LostFocus(Object? sender, EventArgs e) =>
		_password_L.Text = "Password :";

	private void _containingForm_VisibleChanged(Object? sender, EventArgs e) =>
		_serviceFilter_TB.Focus();

	private void _timeoutTimer_Tick(Object? sender, EventArgs e)
	{
		_checkLogoutTimeout();
		_checkCleaningClipboardTimeout();
	}

	private void _copy_B_Click(Object? sender, EventArgs e) =>
		_setPasswordToWrite(_password_PTB.Text);

	/// <summary>
	/// Ctrl+Shift+L pastes the selected username. Ctrl+Shift+P copies the password, takes it back
	/// out through _getPasswordToWrite and pastes it. The paste leaves it in the clipboard
	/// untracked, so the next tick tracks it and clears it after CleaningClipboardTimeout.
	/// </summary>
	private void _hotKeyManager_HotKeyPressed(Object? sender, YHotKeyEventArgs e)
	{
		Account? acc;

		// With nobody logged in, the hot keys do nothing.
		if (_selectedUser == null)
			return;
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		if ((acc = _getSelectedAccount()) == null)
			return;

		if (e.Key == Keys.L)
		{
			_selectedUser.UserLogs.AddLog(acc.AccountId, "Username copied");
			_pasteText(acc.Username);
		}
		else if (e.Key == Keys.P)
		{
			_setPasswordToWrite(acc.Password);
			_pasteText(_getPasswordToWrite());
		}
	}

	private void _openUrl_B_Click(Object? sender, EventArgs e)
	{
		Service? service;

		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));
		YNullReferenceException.CheckNull(_selectedUser.UserLogs, nameof(_selectedUser.UserLogs));

		// Without a service or a URL nothing happens. The log entry is added only after the URL
		// opens without an exception.
		if ((service = _getSelectedService()) == null ||
			String.IsNullOrWhiteSpace(service.ServiceUrl))
			return;

		try
		{
			YStaticMethods.OpenFileOrUrl(service.ServiceUrl);
			_selectedUser.UserLogs.AddLog(service.ServiceId, "Service URL opened");
		}
		catch (YException ex)
		{
			ex.Handle();
		}
		catch (Exception ex)
		{
			YUserInteract.Alert(ex.Message, "Error");
		}
	}

	/// <summary>
	/// After confirmation, removes the account from its service and from the list and saves the
	/// user at once, then selects the placeholder. The log entry waits for the next _save.
	/// </summary>
	private void _deleteAccount_B_Click(Object? sender, EventArgs e)
	{
		Service? service;
		Account? account;

		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));

		if ((service = _getSelectedService()) == null ||
			(account = _getSelectedAccount()) == null ||
			YUserInteract.Ask($"Are you sure you want to delete the '{_accounts_LB.SelectedItem}' account?", "Warning",
			MessageBoxButtons.YesNo) != DialogResult.Yes)
			return;

		service.Accounts.Remove(account);
		_accounts_LB.Items.Remove(_accounts_LB.SelectedItem);

		_removedAccounts.Add(account);

		_selectedUser.Save();
		_updateControls(false);
		_accounts_LB.SelectedIndex = _selectedAccountIndex = 0;
		_clearAccount();
	}

	/// <summary>
	/// Same sequence as account deletion: the service with all its accounts is removed and saved at
	/// once, and logged at the next _save.
	/// </summary>
	private void _deleteService_B_Click(Object? sender, EventArgs e)
	{
		Service? service;

		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));

		if ((service = _getSelectedService()) == null ||
			YUserInteract.Ask($"Are you sure you want to delete the '{_services_LB.SelectedItem}' service?", "Warning",
			MessageBoxButtons.YesNo) != DialogResult.Yes)
			return;

		_selectedUser.Services.Remove(service);
		_services_LB.Items.Remove(_services_LB.SelectedItem);

		_removedServices.Add(service);

		_selectedUser.Save();
		_updateControls(false);
		_services_LB.SelectedIndex = _selectedServiceIndex = 0;
		_clearService();
	}

	/// <summary>
	/// ResetTimer runs before the lock check. A changed control is marked and greyed unless its
	/// value equals the stored one, in which case it is unmarked. With no stored item, as for a new
	/// service or account, every edit stays marked. The checkbox is compared with whether
	/// LastUpdateTick is non-zero.
	/// </summary>
	private void _info_Changed(Object? sender, EventArgs e)
	{
		ResetTimer();

		if (_locker.IsLocked)
			return;

		Text = _getTitle();

		if (sender is Control c)
		{
			if (!_controlChanged.Contains(c))
				_controlChanged.Add(c);
			c.BackColor = _infoChangedColor;

			var selectedService = _getSelectedService();
			var selectedAccount = _getSelectedAccount();

			if (c == _serviceName_TB && selectedService != null && c.Text == selectedService.ServiceName
				|| c == _serviceUrl_TB && selectedService != null && c.Text == selectedService.ServiceUrl
				|| c == _serviceNotes_TB && selectedService != null && c.Text == selectedService.ServiceNotes)
			{
				c.BackColor = _infoNotChangedColor;
				_controlChanged.Remove(c);
			}
			else if (c == _accountLabel_TB && selectedAccount != null && c.Text == selectedAccount.Label
				|| c == _username_TB && selectedAccount != null && c.Text == selectedAccount.Username
				|| c == _password_PTB && selectedAccount != null && c.Text == selectedAccount.Password
				|| c == _phoneNumber_TB && selectedAccount != null && c.Text == selectedAccount.PhoneNumber
				|| c == _secondaryMail_TB && selectedAccount != null && c.Text == selectedAccount.SecondaryMail
				|| c == _accountNotes_TB && selectedAccount != null && c.Text == selectedAccount.Notes)
			{
				c.BackColor = _infoNotChangedColor;
				_controlChanged.Remove(c);
			}
			else if (c == _remind_CKB)
			{
				_reminderChanged = !_reminderChanged;
				if (selectedAccount != null && _remind_CKB.Checked == (selectedAccount.LastUpdateTick != 0))
				{
					c.BackColor = _infoNotChangedColor;
					_controlChanged.Remove(c);
				}
			}
		}

		// Example: a change to _username_TB alone sets both flags, and a change to _serviceUrl_TB
		// alone sets only _serviceInfoChanged.
		_serviceInfoChanged = _accountInfoChanged = _controlChanged.Any();
		if (_serviceInfoChanged)
		{
			_accountInfoChanged = _controlChanged.Intersect(_accountControls).Any();
		}
	}

	/// <summary>
	/// Closing is cancelled if the user backs out. Otherwise the flags are already cleared, so
	/// TryToLogout normally logs out without a second prompt; then the hot keys are unregistered
	/// and the parent is closed.
	/// </summary>
	private void _userForm_FormClosing(Object? sender, FormClosingEventArgs e)
	{
		if (_abortIfInfoChanged())
			e.Cancel = true;
		else
		{
			TryToLogout();
			YHotKeyManager.UnregisterHotKey(_autoLoginHotkeyId);
			YHotKeyManager.UnregisterHotKey(_autoPasswordHotkeyId);
			_parent.Close();
		}
	}

	private void _saveToolStripMenuItem_Click(Object? sender, EventArgs e) => _save();

	private void _editUserToolStripMenuItem_Click(Object? sender, EventArgs e)
	{
		YNullReferenceException.CheckNull(_selectedUser, nameof(_selectedUser));

		if (UserSettingsControl.ShowUserDialog(this, _selectedUser) == DialogResult.OK)
			YUserInteract.Inform("User informations saved successfully", "Success");
	}

	private void _logoutToolStripMenuItem_Click(Object? sender, EventArgs e)
	{
		TryToLogout();
	}

	/// <summary>
	/// A non-blank generated password goes into the editor and through _info_Changed is marked as
	/// an unsaved edit.
	/// </summary>
	private void _generateRandomPasswordToolStripMenuItem_Click(Object? sender, EventArgs e)
	{
		var s = GeneratePasswordControl.ShowGeneratePasswordForm(true);

		if (!String.IsNullOrWhiteSpace(s))
			_password_PTB.Text = s;
	}

	/// <summary>
	/// Designer binds this hidden item to F3; it only moves focus to the service filter.
	/// </summary>
	private void _filterToolStripMenuItem_Click(Object? sender, EventArgs e)
	{
		_serviceFilter_TB.Focus();
	}

	private void _showLogsToolStripMenuItem_Click(Object? sender, EventArgs e)
	{
		_logsControl.Window.Show();
	}

	private void _aboutToolStripMenuItem_Click(Object? sender, EventArgs e)
	{
		AboutControl.ShowAboutDialog();
	}
}
