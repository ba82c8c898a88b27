using System;
using System.Configuration;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms
{
    static class Program
    {
        /// <summary>
        /// Reads the settings, fills MessageBoard (MessageBoard.Initialize: the data managers, the
        /// data folder, the texts, the system database and its settings, today as the diary date),
        /// then shows the sign-in window and, once signed in, the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            WebService.ServerUrl = ConfigurationManager.AppSettings["ServerUrl"];
            MessageBoard.Initialize(ConfigurationManager.AppSettings["DataFolder"]);

            var login = new frmLogin();
            if (login.ShowDialog() == DialogResult.OK)
                Application.Run(new frmMain());
        }
    }
}
