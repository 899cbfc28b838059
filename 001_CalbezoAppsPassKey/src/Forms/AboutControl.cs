/*
 * Builds a small black about box: a centred label with the program title fills it and an OK button
 * runs along the bottom. ShowAboutDialog wraps a new instance in a YWindow, shows it modally and
 * returns the dialog result.
 */
using Calbezo.Common.Forms;

namespace Calbezo.Apps.PassKey.Forms;

/// <summary>
/// The program's name, version and maker.
/// </summary>
public class AboutControl : UserControl, IYWindow
{
    private YWindow? _window = null;

    public Icon Icon => Properties.Resources.Icon;

    public YWindow Window
    {
        // Makes a new YWindow when none is held or the held one was disposed, so callers get a
        // live window.
        get
        {
            if (_window is null || _window.IsDisposed)
                _window = YWindow.FromControl(this);
            return _window;
        }
        set => _window = value;
    }

    public AboutControl()
    {
        var ok = new Button { Text = "OK", FlatStyle = FlatStyle.Flat, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
        Controls.Add(new Label
        {
            Text = $"{MainControl.AppTitle}\n\nA password manager by Calbezo.",
            TextAlign = ContentAlignment.MiddleCenter,
            Dock = DockStyle.Fill,
        });
        Controls.Add(ok);
        BackColor = Color.Black;
        ForeColor = Color.White;
        Size = new Size(320, 120);
        Text = MainControl.AppTitle + " - About";
        // Once the handle exists, OK becomes both the accept and the cancel button. Enter and
        // Escape then each close the box with DialogResult.OK.
        HandleCreated += (s, e) => Window.AcceptButton = Window.CancelButton = ok;
    }

    public static DialogResult ShowAboutDialog() => YWindow.FromControl(new AboutControl()).ShowDialog();
}
