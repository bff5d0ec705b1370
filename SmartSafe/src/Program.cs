/*
 * Shows the startup dialog in a loop: each OK opens the chosen file through Secrets.LoadDatabase,
 * passing frmPassword.Ask as the password callback, and any load error shows a message and returns
 * to the startup dialog. The first successful load is remembered in user settings and opened in
 * the main window; cancelling startup ends the program.
 */
using System;
using System.Windows.Forms;

namespace SmartSafe
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            frmStartup startup = new frmStartup();

            while (startup.ShowDialog() == DialogResult.OK)
            {
                Secrets secrets = new Secrets();
                try
                {
                    secrets.LoadDatabase(startup.FileName, new Secrets.getPassword(frmPassword.Ask));
                }
                catch (IncorrectSignatureException)
                {
                    MessageBox.Show("This file is not a SmartSafe database.", "SmartSafe");
                    continue;
                }
                catch (IncorrectVersionException)
                {
                    MessageBox.Show("This database was made by another version of SmartSafe.", "SmartSafe");
                    continue;
                }
                catch (WrongPasswordException)
                {
                    MessageBox.Show("The master password is wrong.", "SmartSafe");
                    continue;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "SmartSafe");
                    continue;
                }

                // Written only after a load succeeded, so the recent-database entry names a file
                // that opened.
                Properties.Settings.Default.RecentFilename = startup.FileName;
                Properties.Settings.Default.RecentDBName = secrets.Name;
                Properties.Settings.Default.Save();
                Application.Run(new frmMain(secrets));
                // Leaves the loop when the main window closes instead of showing startup again.
                return;
            }
        }
    }
}
