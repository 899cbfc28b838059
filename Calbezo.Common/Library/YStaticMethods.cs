using System.Diagnostics;

namespace Calbezo.Common.Library;

public static class YStaticMethods
{
    /// <summary>
    /// Starts the timer's countdown again from zero.
    /// </summary>
    public static void Restart(System.Windows.Forms.Timer timer)
    {
        timer.Stop();
        timer.Start();
    }

    /// <summary>
    /// Opens a file or URL with the desktop's opener (xdg-open on Linux).
    /// </summary>
    public static void OpenFileOrUrl(string target)
    {
        try
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start(new ProcessStartInfo("xdg-open") { Arguments = "\"" + target.Replace("\"", "\\\"") + "\"", UseShellExecute = false });
            else
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }
        catch (Exception exception) when (exception is System.ComponentModel.Win32Exception or InvalidOperationException)
        {
            throw new YException($"Cannot open '{target}': {exception.Message}");
        }
    }
}
