namespace Calbezo.Apps.Tools.Statistics
{
    /// <summary>
    /// The start-up settings that the SDK generates only for .NET 6 and later, written out for net48.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
