/*
 * Opens the main window on an empty user database and checks it registers itself as
 * Common.MainForm. Each screen button must turn disabled once checked, and the list control must
 * be visible. A second test checks that the sign-in button is enabled only while the school, user
 * key and password are all filled.
 */
using System.Windows.Forms;
using Lanvoza.WinForms;
using Xunit;
using static Lanvoza.Tests.Ui;

namespace Lanvoza.Tests
{
    /// <summary>
    /// The program's start: MessageBoard.Initialize as in Program.Main, the sign-in window, the
    /// main window with its screens.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void MainWindowAndBothScreensOpenOnAnEmptyUserDatabase()
        {
            using (var db = new TestDb())
            {
                db.OpenUserDatabase();
                using (var frm = new frmMain())
                {
                    frm.Show();
                    Application.DoEvents();
                    Assert.Same(frm, Common.MainForm);

                    // Each button, once checked, is disabled so the screen already shown cannot be
                    // chosen again; the queue is pumped before each check so the change has
                    // applied.
                    string[] buttons = { "chkCalendar", "chkAssignments", "chkLessonPlan", "chkStudents", "chkDiary" };
                    foreach (string name in buttons)
                    {
                        var chk = Find<CheckBox>(frm, name);
                        chk.Checked = true;
                        Application.DoEvents();
                        Assert.False(chk.Enabled);
                    }
                    Assert.True(Find<Control>(frm, "lvu").Visible);
                    frm.Close();
                }
            }
        }

        [Fact]
        public void SignInButtonFollowsIsComplete()
        {
            // TestDb is needed even without a user database, because it initialises MessageBoard
            // before frmLogin is built.
            using (var db = new TestDb())
            using (var frm = new frmLogin())
            {
                var button = Find<Button>(frm, "btnSignIn");
                Assert.False(button.Enabled);

                Find<TextBox>(frm, "txtSchool").Text = "DEMO";
                Find<TextBox>(frm, "txtUserKey").Text = "areid";
                Assert.False(button.Enabled);

                Find<TextBox>(frm, "txtPassword").Text = "apple123";
                Assert.True(button.Enabled);

                // Clearing any one field disables the button again, so the state follows the text
                // on every change.
                Find<TextBox>(frm, "txtUserKey").Text = "";
                Assert.False(button.Enabled);
            }
        }
    }
}
