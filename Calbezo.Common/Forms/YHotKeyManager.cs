namespace Calbezo.Common.Forms;

/// <summary>
/// Hot keys of the program. X11 has no system-wide hot key API, so this replacement catches the
/// registered keys in the program's own windows only, through an application message filter that
/// sees each key press before the focused control does.
/// </summary>
public static class YHotKeyManager
{
    private const int _keyDown = 0x100, _systemKeyDown = 0x104;

    private static readonly Dictionary<int, (Keys Key, KeyModifiers Modifiers)> _hotKeys = new();
    private static int _lastId;
    private static bool _filterAdded;

    public static event EventHandler<YHotKeyEventArgs>? HotKeyPressed;

    /// <summary>
    /// Registers the key with its modifiers and returns the id that unregisters it.
    /// </summary>
    public static int RegisterHotKey(Keys key, KeyModifiers modifiers)
    {
        if (!_filterAdded)
        {
            Application.AddMessageFilter(new _filter());
            _filterAdded = true;
        }
        _hotKeys[++_lastId] = (key, modifiers);
        return _lastId;
    }

    public static void UnregisterHotKey(int id) => _hotKeys.Remove(id);

    /// <summary>
    /// Raises HotKeyPressed for a registered key with exactly these modifiers; true when it was one.
    /// </summary>
    private static bool _press(Keys key, KeyModifiers modifiers)
    {
        if (!_hotKeys.ContainsValue((key, modifiers)))
            return false;
        HotKeyPressed?.Invoke(null, new YHotKeyEventArgs(key));
        return true;
    }

    private static KeyModifiers _modifiers(Keys keys) =>
        (keys.HasFlag(Keys.Alt) ? KeyModifiers.Alt : 0)
        | (keys.HasFlag(Keys.Control) ? KeyModifiers.Control : 0)
        | (keys.HasFlag(Keys.Shift) ? KeyModifiers.Shift : 0);

    private sealed class _filter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message m) =>
            (m.Msg == _keyDown || m.Msg == _systemKeyDown)
            && _press((Keys)(m.WParam.ToInt64() & 0xFFFF), _modifiers(Control.ModifierKeys));
    }
}
