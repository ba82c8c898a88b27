using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms
{
    static class Program
    {
        /// <summary>
        /// Reads the settings, fills MessageBoard, then the sign-in window and, once signed in,
        /// the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            WebService.ServerUrl = ConfigurationManager.AppSettings["ServerUrl"];
            Start(ConfigurationManager.AppSettings["DataFolder"]);

            var login = new frmLogin();
            if (login.ShowDialog() == DialogResult.OK)
                Application.Run(new frmMain());
        }

        /// <summary>
        /// Everything the program needs before the sign-in: the data managers, the data folder
        /// (empty: the user's local application data), the texts, the system database and its
        /// settings, and today as the diary date.
        /// </summary>
        public static void Start(string dataFolder)
        {
            if (dataFolder.IsEmpty())
                dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lanvoza");

            MessageBoard.DataManager = new DataManager();
            MessageBoard.SystemDataManager = new DataManager();
            MessageBoard.DownloadDataManager = new DataManager();
            MessageBoard.FileManager = new FileManager(dataFolder);
            MessageBoard.Localized = new Localize();
            MessageBoard.CurrentDate = DateTime.Today;

            SystemSchema.OpenDatabase(MessageBoard.SystemDataManager, MessageBoard.FileManager);

            MessageBoard.Settings = new Settings();
            MessageBoard.Settings.LoadData();
        }
    }
}
