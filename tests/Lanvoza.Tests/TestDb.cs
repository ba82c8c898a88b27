using System;
using System.IO;
using Lanvoza.Core;
using Newtonsoft.Json.Linq;
using Xunit;

// MessageBoard is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanvoza.Tests
{
    /// <summary>
    /// A fresh data folder in the temp folder with MessageBoard filled on it, as at start-up.
    /// OpenUserDatabase signs in a teacher without a server: it opens (creates) that user's
    /// database as Login does.
    /// </summary>
    public sealed class TestDb : IDisposable
    {
        public string Folder { get; private set; }

        public TestDb()
        {
            Folder = Path.Combine(Path.GetTempPath(), "lanvoza-test-" + Guid.NewGuid().ToString("N"));
            MessageBoard.Initialize(Folder);
        }

        public void OpenUserDatabase(string school = "TEST", int userID = 1)
        {
            Settings settings = new Settings { LastSchoolIdentifier = school, LastUserID = userID };
            settings.SaveData();
            MessageBoard.Settings = settings;
            MessageBoard.CurrentUser = new UserLogin { SchoolIdentifier = school, UserID = userID };
            new Login().OpenDatabase(settings);
        }

        // Imports one row as WebService does with each row of the server's answer.
        public static SyncFlags Import(string json)
        {
            return WebService.ImportRow(JObject.Parse(json));
        }

        public void Dispose()
        {
            MessageBoard.DataManager.CloseDatabase();
            MessageBoard.DownloadDataManager.CloseDatabase();
            MessageBoard.SystemDataManager.CloseDatabase();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
