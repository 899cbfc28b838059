namespace Calbezo.Common.Forms;

/// <summary>
/// A window hosting one control at the control's size, titled by the control's Text and with its
/// Icon when it is an IYWindow.
/// </summary>
public class YWindow : Form
{
    private YWindow(Control control)
    {
        SuspendLayout();
        AutoScaleMode = AutoScaleMode.None;
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        BackColor = control.BackColor;
        ForeColor = control.ForeColor;
        ClientSize = control.Size;
        Text = control.Text;
        if (control is IYWindow { Icon: not null } window)
            Icon = window.Icon;
        control.Dock = DockStyle.Fill;
        Controls.Add(control);
        control.TextChanged += (s, e) => Text = control.Text;
        ResumeLayout(true);
    }

    /// <summary>
    /// Enter and Escape click the accept and cancel buttons. Mono first activates the button, which
    /// fails for one that is not on the window, so such a button is only clicked, as on Windows.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        var button = keyData == Keys.Enter ? AcceptButton : keyData == Keys.Escape ? CancelButton : null;
        if (button is Control { Parent: null })
        {
            button.PerformClick();
            return true;
        }
        return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// The window that hosts the control, made when the control has none yet.
    /// </summary>
    public static YWindow FromControl(Control control) =>
        control.Parent as YWindow is { IsDisposed: false } window ? window : new YWindow(control);
}
