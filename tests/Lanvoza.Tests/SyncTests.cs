using System.Linq;
using Lanvoza.Core;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Sign-in and sync through the school server stand-in (SchoolServerProcess).
    /// </summary>
    public class SyncTests
    {
        internal static LoginMode SignIn(string userKey, string password)
        {
            var login = new LoginController { SchoolIdentifier = "DEMO", UserKey = userKey, Password = password };
            var done = new System.Threading.Tasks.TaskCompletionSource<LoginMode>();
            login.LoginAttemptCompleted += mode => done.SetResult(mode);
            login.PerformLogin("LOGINCHECK", true);
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
        }

        [Fact]
        public void FirstSignInFillsTheUserDatabaseAndTheNextIsLocal()
        {
            using (var db = new TestDb())
            using (var server = new SchoolServerProcess())
            {
                Assert.Equal(LoginMode.Failed, SignIn("areid", "banana456"));
                Assert.Equal(LoginMode.Online, SignIn("areid", "apple123"));
                Assert.Equal("Anna Reid", MessageBoard.CurrentTeacher.FullName);
                Assert.Equal(new[] { "Year 7 Maths", "Year 8 Science" }, Class.SubjectList().Select(c => c.Text).OrderBy(s => s));
                Assert.Equal(new[] { "Oliver Smith", "Amelia Smith", "Noah Patel" }.OrderBy(s => s),
                    StudentClasses.ListOfStudentsInClass(11).Select(s => s.Text).OrderBy(s => s));

                server.Stop();
                Assert.Equal(LoginMode.Local, SignIn("areid", "apple123"));
                Assert.Equal("Anna Reid", MessageBoard.CurrentTeacher.FullName);
            }
        }
    }
}
