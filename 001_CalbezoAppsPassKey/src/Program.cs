/*
 * Entry point: it sets up WinForms rendering, optionally runs the database migration tool first,
 * and then runs the main window with the remaining arguments.
 */
using System;
using System.Windows.Forms;

using Calbezo.Common.Library;
using Calbezo.Common.Forms;
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Apps.PassKey.src.Forms;

namespace Calbezo.Apps.PassKey
{
    static internal class Program
    {

        [STAThread]
        static private void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // "--migrate" first opens the database migration tool, then the login window.
            if (args.FirstOrDefault() == "--migrate")
            {
                // The database directory is created so the migration tool can look in it.
                Directory.CreateDirectory(MainControl.DatabaseDirectory);
                DatabaseMigrationToolControl.ShowDatabaseMigrationToolDialog();
                // The flag is dropped so that MainControl receives only the arguments that follow
                // it.
                args = args.Skip(1).ToArray();
            }

            Application.Run(YWindow.FromControl(new MainControl(args)));

        }

    }
}
