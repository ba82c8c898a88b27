using System;

namespace Lanvoza.Core
{
    /// <summary>
    /// The program's shared state: the data managers, the signed-in user and the screens' current
    /// choices. Initialize fills it at start-up.
    /// </summary>
    public static class MessageBoard
    {
        #region Services

        public static IDataManager DataManager { get; set; }
        public static IDataManager SystemDataManager { get; set; }
        public static IDataManager DownloadDataManager { get; set; }
        public static IFileManager FileManager { get; set; }
        public static ILocalize Localized { get; set; }
        public static string Language { get; set; } = "en";

        #endregion

        #region Current state

        public static DateTime CurrentDate { get; set; } = DateTime.Today;
        public static UserLogin CurrentUser { get; set; }
        public static Staff CurrentTeacher { get; set; }
        public static Student CurrentStudent { get; set; }
        public static Appointment CurrentAppointment { get; set; }
        public static string CalendarsFilter { get; set; }
        public static Settings Settings { get; set; }
        public static School School { get; set; }

        // The person using the program is the signed-in teacher.
        public static Person CurrentPerson
        {
            get { return CurrentTeacher; }
        }

        #endregion

        #region Sent at login

        public static string AppVersionNo { get; set; } = "1.0";
        public static string OSVersion { get; set; } = Environment.OSVersion.VersionString;
        public static string DeviceType { get; set; } = "WinForms";

        #endregion

        /// <summary>
        /// Fills the board at start-up: the data managers, the files under dataFolder (empty for
        /// the default folder), the texts, today's date, the system database and the last-login
        /// settings.
        /// </summary>
        public static void Initialize(string dataFolder)
        {
            foreach (IDataManager open in new[] { DataManager, SystemDataManager, DownloadDataManager })
                open?.CloseDatabase();
            DataManager = new DataManager();
            SystemDataManager = new DataManager();
            DownloadDataManager = new DataManager();
            FileManager = new FileManager(dataFolder);
            Localized = new Localize(Language);
            CurrentDate = DateTime.Today;
            CurrentUser = null;
            CurrentTeacher = null;
            School = null;
            SystemSchema.OpenDatabase(SystemDataManager, FileManager);
            Settings = new Settings();
            Settings.LoadData();
        }

        public static void Trace(string str)
        {
            if (FileManager != null)
                FileManager.Trace(str);
        }
    }
}
