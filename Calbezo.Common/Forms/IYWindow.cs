namespace Calbezo.Common.Forms;

/// <summary>
/// A control shown in a window of its own (see YWindow.FromControl).
/// </summary>
public interface IYWindow
{
    Icon? Icon { get; }

    YWindow Window { get; set; }
}
