/*
 * Shows a dialog that makes passwords from a cryptographic random source. The constructor, the
 * Generate button, the length box and every check box all call _generate, which redraws the
 * password into a read-only box. _generate keeps drawing whole passwords until each checked set
 * appears at least once. ShowGeneratePasswordForm runs the dialog modally and hands back the text
 * only when the dialog was opened for use and closed with Use.
 */
using System.Security.Cryptography;
using Calbezo.Common.Forms;

namespace Calbezo.Apps.PassKey.Forms;

/// <summary>
/// Makes a random password of the chosen length from the chosen kinds of characters, at least one
/// of each kind.
/// </summary>
public class GeneratePasswordControl : UserControl, IYWindow
{
    /// <summary>
    /// Order matters: _generate pairs set i with check box i, so these must stay in the a-z, A-Z,
    /// 0-9, !#$ order of the boxes.
    /// </summary>
    private static readonly string[] _characterSets =
        ["abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "0123456789", "!#$%&*+-=?@_~.,;:"];

    private YWindow? _window = null;
    private readonly NumericUpDown _length_NUD;
    private readonly CheckBox[] _sets_CKB;
    private readonly TextBox _password_TB;

    public Icon Icon => Properties.Resources.Icon;

    public YWindow Window
    {
        get
        {
            if (_window is null || _window.IsDisposed)
                _window = YWindow.FromControl(this);
            return _window;
        }
        set => _window = value;
    }

    public string Password => _password_TB.Text;

    public GeneratePasswordControl(bool usePassword)
    {
        BackColor = Color.Black;
        ForeColor = Color.White;
        Size = new Size(360, 130);
        Text = MainControl.AppTitle + " - Generate password";

        Controls.Add(new Label { Text = "Length :", Location = new Point(6, 9), AutoSize = true });
        // The minimum of 4 equals the number of sets. Even with all four checked, a password
        // holding one of each can always be drawn, so the redraw loop can end.
        _length_NUD = new NumericUpDown { Minimum = 4, Maximum = 128, Value = 20, Location = new Point(70, 6), Width = 60, BackColor = Color.Black, ForeColor = Color.White };
        Controls.Add(_length_NUD);
        _sets_CKB = new[] { "a-z", "A-Z", "0-9", "!#$" }
            .Select((x, i) => new CheckBox { Text = x, Checked = true, AutoSize = true, Location = new Point(6 + i * 85, 36) })
            .ToArray();
        Controls.AddRange(_sets_CKB);
        _password_TB = new TextBox { ReadOnly = true, Location = new Point(6, 64), Width = 346, BackColor = Color.Black, ForeColor = Color.White };
        Controls.Add(_password_TB);

        var generate = new Button { Text = "Generate", FlatStyle = FlatStyle.Flat, Location = new Point(115, 96), Width = 75 };
        // Use closes the dialog with OK and is shown only when a caller will take the password.
        var use = new Button { Text = "Use", FlatStyle = FlatStyle.Flat, Location = new Point(196, 96), Width = 75, DialogResult = DialogResult.OK, Visible = usePassword };
        var close = new Button { Text = usePassword ? "Cancel" : "Close", FlatStyle = FlatStyle.Flat, Location = new Point(277, 96), Width = 75, DialogResult = DialogResult.Cancel };
        Controls.AddRange([generate, use, close]);
        generate.Click += (s, e) => _generate();
        _length_NUD.ValueChanged += (s, e) => _generate();
        foreach (var set in _sets_CKB)
            set.CheckedChanged += (s, e) => _generate();
        HandleCreated += (s, e) => Window.CancelButton = close;
        _generate();
    }

    private void _generate()
    {
        var sets = _characterSets.Where((_, i) => _sets_CKB[i].Checked).ToArray();
        // With nothing checked, the pool would be empty and _next would reduce by zero, so the box
        // is emptied instead.
        if (sets.Length == 0)
        {
            _password_TB.Text = "";
            return;
        }
        var all = string.Concat(sets);
        using var random = RandomNumberGenerator.Create();
        char[] password;
        // Draws a full password, then starts over if any checked set is missing. At length 4 with
        // all sets checked, only passwords holding one character of each set, such as aB3!, are
        // kept.
        do
        {
            password = Enumerable.Range(0, (int)_length_NUD.Value).Select(_ => all[_next(random, all.Length)]).ToArray();
        }
        while (!sets.All(set => password.Any(set.Contains)));
        _password_TB.Text = new string(password);
    }

    private static int _next(RandomNumberGenerator random, int count)
    {
        var bytes = new byte[4];
        random.GetBytes(bytes);
        // Reads four random bytes as an unsigned integer and reduces it modulo count, giving an
        // index from 0 to count - 1. With count 26, a value of 30 yields 4.
        return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)count);
    }

    /// <summary>
    /// Shows the generator; returns the password when usePassword is true and the user chose Use, else null.
    /// </summary>
    public static string? ShowGeneratePasswordForm(bool usePassword)
    {
        var control = new GeneratePasswordControl(usePassword);
        // == binds before &&, so the result is Password only when the dialog returns OK and
        // usePassword is true; Close, Cancel and Escape give null.
        return YWindow.FromControl(control).ShowDialog() == DialogResult.OK && usePassword ? control.Password : null;
    }
}
