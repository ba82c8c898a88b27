using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms;
using Lanvoza.WinForms.Controls;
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

        // Runs the window's message loop (where a sync ends) until done holds.
        static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 30000);
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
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

        [Fact]
        public void ResultsRowsMarkCommentAndRollRowsSynced()
        {
            using (var db = new TestDb())
            {
                db.OpenUserDatabase();
                IDataManager dm = MessageBoard.DataManager;
                dm.Execute("insert into tblBehaviourComments (ID,InSync) values ('x1',2)");
                dm.Execute("insert into tblRollAttendance (ID,ClassID,ForDate,MarkedBy,InSync) values ('x1',11,'2026-03-02',101,0)");
                dm.Execute("insert into tblRollAttendee (ID,RollAttendanceID,StudentID,Status,InSync) values ('x1','x1',1,1,0)");
                foreach (string table in new[] { "tblBehaviourComments", "tblRollAttendance", "tblRollAttendee" })
                {
                    TestDb.Import("{ObjectName:'results',TableName:'" + table + "',ID:'x1'}");
                    Assert.Equal((int)SyncState.OK, dm.ExecuteValue("select InSync from " + table));
                }
            }
        }

        [Fact]
        public void SyncSendsANoteUpBringsAChangedStudentDownAndFetchesThePhotos()
        {
            using (var db = new TestDb())
            using (var server = new SchoolServerProcess())
            {
                Assert.Equal(LoginMode.Online, SignIn("areid", "apple123"));
                IDataManager dm = MessageBoard.DataManager;
                using (var frm = new frmMain())
                {
                    // The window syncs as it loads: the queued photos come down.
                    frm.Show();
                    Until(() => dm.ExecuteValue("select count(*) from tblFileTransferQueue") == 0);
                    Assert.True(File.Exists(MessageBoard.FileManager.StudentPhotosPath() + "S1001.jpg"));

                    var note = new StudentNotes();
                    note.LoadNew();
                    note.StudentID = 1;
                    note.ForDate = DateTime.Now;
                    note.Note = "Asked for extra work";
                    note.SaveData();
                    frm.PerformSyncData();
                    Until(() => dm.ExecuteValue("select InSync from tblStudentNotes") == (int)SyncState.OK);
                    Assert.Equal("Asked for extra work", (string)server.Stored("tblStudentNotes")[note.ID]["Note"]);

                    // The Students screen shows the name changed on the server after the next sync,
                    // in the list and for the student picked (Year 7 Maths: Noah, Amelia, Oliver).
                    ((CheckBox)frm.Controls.Find("chkStudents", true)[0]).Checked = true;
                    var lvu = (miList)frm.Controls.Find("lvu0", true)[0];
                    Control name = frm.Controls.Find("lblStudentName", true)[0];
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lvu.Cell(0, 2), new object[] { EventArgs.Empty });
                    Assert.Equal("Oliver Smith", name.Text);
                    string file = Path.Combine(server.DataFolder, "school.json");
                    File.WriteAllText(file, File.ReadAllText(file).Replace("\"Oliver\"", "\"Olly\""));
                    frm.PerformSyncData();
                    Until(() => ((cellStudent)lvu.Cell(0, 2)).StudentName == "Olly Smith" && name.Text == "Olly Smith");
                    frm.Close();
                }
            }
        }
    }
}
