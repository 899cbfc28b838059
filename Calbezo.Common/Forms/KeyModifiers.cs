/*
 * Alt, Control and Shift flags that OR together, so Control | Shift is 6, plus event data holding
 * one pressed key.
 */
namespace Calbezo.Common.Forms;

[Flags]
public enum KeyModifiers
{
    None = 0,
    Alt = 1,
    Control = 2,
    Shift = 4,
}

public class YHotKeyEventArgs : EventArgs
{
    public YHotKeyEventArgs(Keys key)
    {
        Key = key;
    }

    public Keys Key { get; }
}
