namespace Calbezo.Common.Forms;

/// <summary>
/// Message boxes of the Calbezo programs; each returns the button the user chose.
/// </summary>
public static class YUserInteract
{
    public static DialogResult Inform(string message, string title, MessageBoxButtons buttons = MessageBoxButtons.OK) =>
        MessageBox.Show(message, title, buttons, MessageBoxIcon.Information);

    public static DialogResult Ask(string message, string title, MessageBoxButtons buttons = MessageBoxButtons.YesNo) =>
        MessageBox.Show(message, title, buttons, MessageBoxIcon.Question);

    public static DialogResult Alert(string message, string title, MessageBoxButtons buttons = MessageBoxButtons.OK) =>
        MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning);
}
