/*
 * Shows one user's logs in a list box hosted by a YWindow that the Window getter builds on first
 * use. SetUser swaps the user and refills the list, which is also refilled whenever the window's
 * visibility changes and, while it is visible, when a half-second timer sees the log count differ
 * from the item count.
 */
using Calbezo.Apps.PassKey.Database;
using Calbezo.Common.Forms;

namespace Calbezo.Apps.PassKey.Forms;

/// <summary>
/// Lists the logged events of the user, newest first.
/// </summary>
public class LogsControl : UserControl, IYWindow
{
    private YWindow? _window = null;
    private User? _selectedUser = null;
    private readonly ListBox _logs_LB;

    public Icon Icon => Properties.Resources.Icon;

    public YWindow Window
    {
        get
        {
            if (_window is null || _window.IsDisposed)
            {
                _window = YWindow.FromControl(this);
                // Closing only hides the window, so the control lives on for later SetUser calls.
                _window.FormClosing += (s, e) =>
                {
                    e.Cancel = true;
                    _window.Hide();
                };
                _window.VisibleChanged += (s, e) => _fill();
            }
            return _window;
        }
        // A window set here gets none of the hide-on-close or refill handlers that the getter
        // attaches.
        set => _window = value;
    }

    public LogsControl()
    {
        _logs_LB = new ListBox
        {
            BackColor = Color.Black,
            ForeColor = Color.White,
            BorderStyle = BorderStyle.None,
            Dock = DockStyle.Fill,
            IntegralHeight = false,
        };
        Controls.Add(_logs_LB);
        BackColor = Color.Black;
        ForeColor = Color.White;
        Size = new Size(500, 300);
        Text = MainControl.AppTitle + " - Logs";
        // Events are logged from many places, so the shown list follows the logs while visible.
        var refresh = new System.Windows.Forms.Timer { Interval = 500 };
        refresh.Tick += (s, e) =>
        {
            // Only counts are compared, so a change that keeps the count, such as an edited
            // message, is not redrawn.
            if (Visible && _selectedUser?.UserLogs?.Logs.Count != _logs_LB.Items.Count)
                _fill();
        };
        refresh.Start();
        Disposed += (s, e) => refresh.Dispose();
    }

    public void SetUser(User? user)
    {
        _selectedUser = user;
        _fill();
        // With no user the list is left empty and the window hidden.
        if (user is null)
            Window.Hide();
    }

    private void _fill()
    {
        _logs_LB.Items.Clear();
        if (_selectedUser?.UserLogs is { } logs)
            _logs_LB.Items.AddRange(logs.Logs.OrderByDescending(x => x.LogId).ToArray<object>());
    }
}
