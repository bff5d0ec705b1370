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
            startup.ShowDialog();
        }
    }
}
