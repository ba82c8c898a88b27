/*
 * Signs in through a SchoolServerProcess and syncs with it, checking the teacher, classes and
 * students that come down. After the server stops, the same credentials still sign in, locally. A
 * results row from the server marks rows of three tables as synced. A main window sync sends a new
 * note up, fetches queued photos, and brings a renamed student down to the Students screen.
 * Changes made by a sync are awaited with Until, which pumps the message loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms;
using Lanvoza.WinForms.Controls;
using Xunit;
using static Lanvoza.Tests.Ui;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Sign-in and sync through the school server stand-in (SchoolServerProcess).
    /// </summary>
    public class SyncTests
    {
        [Fact]
        public void FirstSignInFillsTheUserDatabaseAndTheNextIsLocal()
        {
            using (var db = new TestDb())
            using (var server = new SchoolServerProcess())
            {
                // A wrong password fails. The correct one then comes back Online and fills the
                // user database.
                Assert.Equal(LoginMode.Failed, TestDb.SignIn("areid", "banana456"));
                Assert.Equal(LoginMode.Online, TestDb.SignIn("areid", "apple123"));
                Assert.Equal("Anna Reid", MessageBoard.CurrentTeacher.FullName);
                Assert.Equal(new[] { "Year 7 Maths", "Year 8 Science" }, Class.SubjectList().Select(c => c.Text).OrderBy(s => s));
                Assert.Equal(new[] { "Oliver Smith", "Amelia Smith", "Noah Patel" }.OrderBy(s => s),
                    StudentClasses.ListOfStudentsInClass(11).Select(s => s.Text).OrderBy(s => s));

                // With the server gone, the second sign-in uses the data kept by the first and
                // comes back Local.
                server.Stop();
                Assert.Equal(LoginMode.Local, TestDb.SignIn("areid", "apple123"));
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
                // Each table gets one row with ID x1, put in directly with InSync values other
                // than OK. Since each table holds a single row, the unfiltered select reads that
                // row.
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
                Assert.Equal(LoginMode.Online, TestDb.SignIn("areid", "apple123"));
                IDataManager dm = MessageBoard.DataManager;
                using (var frm = new frmMain())
                {
                    // The window syncs as it loads: the queued photos come down.
                    frm.Show();
                    // The queue empties only once the queued files have been fetched; the photo of
                    // student 1 must then exist.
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
                    // The server's store is keyed by row ID, so the note is found under note.ID
                    // with the text it was sent with.
                    Assert.Equal("Asked for extra work", (string)server.Stored("tblStudentNotes")[note.ID]["Note"]);

                    // The Students screen shows the name changed on the server after the next sync,
                    // in the list and for the student picked (Year 7 Maths: Noah, Amelia, Oliver).
                    Find<CheckBox>(frm, "chkStudents").Checked = true;
                    var lvu = Find<miList>(frm, "lvu0");
                    Control name = Find<Control>(frm, "lblStudentName");
                    // Row 2 is the third student by last name; the name label follows the click.
                    Click(lvu.Cell(0, 2));
                    Assert.Equal("Oliver Smith", name.Text);
                    string file = Path.Combine(server.DataFolder, "school.json");
                    // The server's school.json is edited directly, so only a further sync can
                    // bring the new name down. The wait needs both the list cell and the label to
                    // show it.
                    File.WriteAllText(file, File.ReadAllText(file).Replace("\"Oliver\"", "\"Olly\""));
                    frm.PerformSyncData();
                    Until(() => ((cellStudent)lvu.Cell(0, 2)).StudentName == "Olly Smith" && name.Text == "Olly Smith");
                    frm.Close();
                }
            }
        }
    }
}
