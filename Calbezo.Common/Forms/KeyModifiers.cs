namespace Calbezo.Common.Forms;

[Flags]
public enum KeyModifiers
{
    None = 0,
    Alt = 1,
    Control = 2,
    Shift = 4,
    Windows = 8,
}

public class YHotKeyEventArgs : EventArgs
{
    public YHotKeyEventArgs(Keys key, KeyModifiers modifiers)
    {
        Key = key;
        Modifiers = modifiers;
    }

    public Keys Key { get; }

    public KeyModifiers Modifiers { get; }
}
