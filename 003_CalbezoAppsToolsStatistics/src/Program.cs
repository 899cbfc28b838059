/*
 * Starts the Windows Forms application with MainForm as its window.
 */
using Calbezo.Apps.Tools.Statistics.GUI;

namespace Calbezo.Apps.Tools.Statistics
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ApplicationConfiguration.Initialize();
            Application.Run(new MainForm());
        }
    }
}
