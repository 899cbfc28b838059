namespace Calbezo.Common.Forms;

/// <summary>
/// A text box for secrets: masked with PasswordChar, shown through the eye at its right as
/// ShowPrivateTextBehavior says, displayed as OffFocusDisplayBehavior says while another control
/// has the focus, and refusing copy and cut unless allowed.
/// </summary>
public class YPrivateTextBox : TextBox
{
    public enum YPrivateTextBoxOffFocusDisplayBehavior
    {
        /// <summary>Displayed as with the focus.</summary>
        None,
        /// <summary>Nothing is displayed.</summary>
        HideText,
        /// <summary>Masked again if it was shown.</summary>
        HidePrivateText,
        /// <summary>Masked with '*', even when PasswordChar is '\0'.</summary>
        AllAsterisk,
    }

    public enum YPrivateTextBoxShowPrivateTextBehavior
    {
        /// <summary>Pressing the eye shows the text, pressing it again masks it.</summary>
        ShowOnPress,
        /// <summary>The text shows while the mouse button is held on the eye.</summary>
        HoldToShow,
        /// <summary>A click on the eye shows or masks the text.</summary>
        OnClick,
        /// <summary>While held, the eye shows the fifth and the last characters, never the whole text.</summary>
        LastAndFifthCharacter,
    }

    private readonly Label _eye = new() { Dock = DockStyle.Right, Width = 18, Text = "◉", TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
    private char _passwordChar;
    private bool _shown;
    private bool _hasFocus;
    private bool _useDarkIcon;
    private YPrivateTextBoxShowPrivateTextBehavior _showPrivateTextBehavior;

    public YPrivateTextBox()
    {
        // Mono gives text boxes a fixed WindowText colour; this one takes its parent's, as on Windows.
        ResetForeColor();
        Controls.Add(_eye);
        _eye.MouseDown += (s, e) =>
        {
            if (ShowPrivateTextBehavior is YPrivateTextBoxShowPrivateTextBehavior.ShowOnPress)
                _show(!_shown);
            else if (ShowPrivateTextBehavior is YPrivateTextBoxShowPrivateTextBehavior.HoldToShow or YPrivateTextBoxShowPrivateTextBehavior.LastAndFifthCharacter)
                _show(true);
        };
        _eye.MouseUp += (s, e) =>
        {
            if (ShowPrivateTextBehavior is YPrivateTextBoxShowPrivateTextBehavior.HoldToShow or YPrivateTextBoxShowPrivateTextBehavior.LastAndFifthCharacter)
                _show(false);
        };
        _eye.Click += (s, e) =>
        {
            if (ShowPrivateTextBehavior is YPrivateTextBoxShowPrivateTextBehavior.OnClick)
                _show(!_shown);
        };
        UseDarkIcon = false;
    }

    public bool AllowCopy { get; set; } = true;

    public bool AllowCut { get; set; } = true;

    /// <summary>
    /// The most characters the box takes; 0 sets no limit.
    /// </summary>
    public int CharacterNumber
    {
        get => MaxLength == 32767 ? 0 : MaxLength;
        set => MaxLength = value > 0 ? value : 32767;
    }

    public bool EnableAllShortcuts
    {
        get => ShortcutsEnabled;
        set => ShortcutsEnabled = value;
    }

    public YPrivateTextBoxOffFocusDisplayBehavior OffFocusDisplayBehavior { get; set; }

    public YPrivateTextBoxShowPrivateTextBehavior ShowPrivateTextBehavior
    {
        get => _showPrivateTextBehavior;
        set
        {
            _showPrivateTextBehavior = value;
            _updateDisplay();
        }
    }

    /// <summary>
    /// The mask character; '\0' displays the text as it is.
    /// </summary>
    public new char PasswordChar
    {
        get => _passwordChar;
        set
        {
            _passwordChar = value;
            _shown = false;
            _updateDisplay();
        }
    }

    /// <summary>
    /// A light eye for a dark box, else a dark one.
    /// </summary>
    public bool UseDarkIcon
    {
        get => _useDarkIcon;
        set
        {
            _useDarkIcon = value;
            _eye.ForeColor = value ? Color.Gainsboro : Color.DimGray;
        }
    }

    protected override void OnBackColorChanged(EventArgs e)
    {
        base.OnBackColorChanged(e);
        _eye.BackColor = BackColor;
    }

    protected override void OnTextChanged(EventArgs e)
    {
        _updateDisplay();
        base.OnTextChanged(e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
        _hasFocus = true;
        _updateDisplay();
        base.OnGotFocus(e);
    }

    protected override void OnLostFocus(EventArgs e)
    {
        _hasFocus = false;
        if (OffFocusDisplayBehavior is YPrivateTextBoxOffFocusDisplayBehavior.HidePrivateText)
            _shown = false;
        _updateDisplay();
        base.OnLostFocus(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (!AllowCopy && keyData is (Keys.Control | Keys.C) or (Keys.Control | Keys.Insert)
            || !AllowCut && keyData is (Keys.Control | Keys.X) or (Keys.Shift | Keys.Delete))
            return true;
        return base.ProcessCmdKey(ref msg, keyData);
    }

    private void _show(bool shown)
    {
        _shown = shown;
        _updateDisplay();
    }

    private void _updateDisplay()
    {
        var offFocus = !_hasFocus;
        var fifthAndLast = ShowPrivateTextBehavior is YPrivateTextBoxShowPrivateTextBehavior.LastAndFifthCharacter;
        var mask = _shown && !fifthAndLast ? '\0' : _passwordChar;
        if (offFocus && OffFocusDisplayBehavior is YPrivateTextBoxOffFocusDisplayBehavior.AllAsterisk)
            mask = '*';
        // Hidden text is masked with blanks, so nothing of it shows.
        if (offFocus && OffFocusDisplayBehavior is YPrivateTextBoxOffFocusDisplayBehavior.HideText)
            mask = ' ';
        base.PasswordChar = mask;
        _eye.Visible = _passwordChar != '\0';
        _eye.Text = fifthAndLast && _shown
            ? (Text.Length >= 5 ? Text[4].ToString() : "") + (Text.Length > 0 ? Text[Text.Length - 1].ToString() : "")
            : "◉";
        _eye.Width = fifthAndLast ? 26 : 18;
    }
}
