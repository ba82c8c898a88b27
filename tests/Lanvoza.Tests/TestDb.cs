using System;
using System.IO;
using System.Threading.Tasks;
using Lanvoza.Core;
using Newtonsoft.Json.Linq;
using Xunit;

// MessageBoard is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanvoza.Tests
{
    /// <summary>
    /// A fresh data folder in the temp folder with MessageBoard filled on it, as at start-up, and
    /// WebService.ServerUrl on a closed port (no server) until Dispose. OpenUserDatabase signs in a
    /// teacher without a server: it opens (creates) that user's database as Login does.
    /// </summary>
    public sealed class TestDb : IDisposable
    {
        private readonly string _serverUrl = WebService.ServerUrl;

        public string Folder { get; private set; }

        public TestDb()
        {
            WebService.ServerUrl = "http://127.0.0.1:9/";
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

        // Signs in as the sign-in window does.
        public static LoginMode SignIn(string userKey, string password, string school = "DEMO")
        {
            var login = new LoginController { SchoolIdentifier = school, UserKey = userKey, Password = password };
            var done = new TaskCompletionSource<LoginMode>();
            login.LoginAttemptCompleted += mode => done.SetResult(mode);
            login.PerformLogin("LOGINCHECK", true);
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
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
            WebService.ServerUrl = _serverUrl;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
