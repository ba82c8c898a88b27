/*
 * Signs in online to a SchoolServerProcess, opens the main window on its Students screen, and
 * works the Classes list. A student's details, guardians, photo and notes are checked, and notes
 * are added and edited through modal dialogs answered by Ui.Answer. Notes are then exported to the
 * clipboard and by e-mail. Each test waits with Until for the syncs it starts, so they finish
 * before the server process stops at the end of OnStudentsScreen.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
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
    /// The Students screen's Classes section (fragStudents in the main window), signed in as areid
    /// through the school server stand-in: a student's notes, details and guardians; notes added and
    /// edited; comments exported to the clipboard and by e-mail.
    /// </summary>
    public class StudentsTests
    {
        /// <summary>
        /// Single fails the test unless the student has exactly one note.
        /// </summary>
        static StudentNotes Note(int studentID)
        {
            return StudentNotes.ListOfCommentsForStudent(studentID).Single();
        }

        // Signs in, opens the main window on Students and runs the test on it.
        static void OnStudentsScreen(Action<frmMain, SchoolServerProcess> test)
        {
            // The database comes before the server, so on leaving the server is disposed first and
            // then the database.
            using (var db = new TestDb())
            using (var server = new SchoolServerProcess())
            {
                // Only an online sign-in fills the user database with the server's classes and
                // students, which every test here relies on.
                Assert.Equal(LoginMode.Online, TestDb.SignIn("areid", "apple123"));
                using (var frm = new frmMain())
                {
                    frm.Show();
                    Find<CheckBox>(frm, "chkStudents").Checked = true;
                    Application.DoEvents();
                    test(frm, server);
                    frm.Close();
                }
            }
        }

        [Fact]
        public void PickingAStudentShowsNotesDetailsGuardiansAndNotesAreAddedAndEdited()
        {
            OnStudentsScreen((frm, server) =>
            {
                Assert.Equal("Students", Find<Label>(frm, "lblTitle").Text);
                // The photo file for student 3 is written before the student is picked. It holds
                // PNG data under a .jpg name.
                string photos = MessageBoard.FileManager.StudentPhotosFolder();
                Directory.CreateDirectory(photos);
                using (var photo = new Bitmap(30, 40))
                {
                    using (Graphics g = Graphics.FromImage(photo))
                        g.Clear(Color.Red);
                    photo.Save(Path.Combine(photos, "S1003.jpg"), ImageFormat.Png);
                }
                // The rows are sorted by last name, so row 0 is student 3.
                var classes = Find<miList>(frm, "lvu0");
                // Year 7 Maths: Noah Patel, Amelia Smith, Oliver Smith
                Click(classes.Cell(0, 0));
                Assert.Equal("Noah Patel", Find<Label>(frm, "lblStudentName").Text);
                Assert.Equal("7R (Ms Reid)", Find<Label>(frm, "datTutorGroup").Text);
                Assert.Equal("AB+", Find<Label>(frm, "datBloodType").Text);
                Assert.Equal("Peanuts", Find<TextBox>(frm, "datAllergies").Text);
                Assert.StartsWith("4 Mill Lane", Find<Label>(frm, "datAddress").Text);
                Assert.Equal("Mr Raj Patel", ((cellGuardian)Find<miList>(frm, "lvuGuardians").Cell(0, 0)).GuardianName);
                // Pixel (60, 80) exists only if the image shown is larger than the 30 by 40 file,
                // so the screen shows a scaled image, and it must be red.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Find<PictureBox>(frm, "imgStudent").Image).GetPixel(60, 80).ToArgb());
                var edit = Find<Button>(frm, "btnCommentEdit");
                // Edit stays hidden while the student has no notes.
                Assert.False(edit.Visible);

                // The add dialog gets the text typed into txt and is closed with Done. Note(3)
                // then finds exactly that one note.
                Answer(() => Press(frm, "btnCommentAdd"), Type("txt", "Forgot homework"));
                Assert.Equal("Forgot homework", Note(3).Note);
                Assert.True(edit.Visible);
                // the screen syncs after an add as after an edit
                Until(() => Note(3).InSync == SyncState.OK);

                // another student's notes are not his; the title and the workload are hers
                Click(classes.Cell(0, 1));
                // The student in row 1 has no notes, so Edit is hidden again.
                Assert.False(edit.Visible);
                Assert.Equal("Notes on Amelia Smith", Find<Label>(frm, "lblCommentName").Text);
                Workload homework = ((cellWorkload)Find<miList>(frm, "lvuWorkload").Cell(0, 0)).workload;
                Assert.Equal("Castles worksheet: Year 7 History, Tom Baker", $"{homework.Task}: {homework.SubjectName}, {homework.CreatorName}");
                Click(classes.Cell(0, 0));
                string[] listed = null;
                // Edit opens a list of the student's notes. Its rows are captured before row 0 is
                // clicked, which opens the text dialog answered by the next step.
                Answer(edit.PerformClick, f =>
                {
                    var list = Find<miList>(f, "lvu");
                    listed = list.DataSets[0].Cast<StudentNotes>().Select(n => n.Note).ToArray();
                    Click(list.Cell(0, 0));
                }, Type("txt", "Forgot homework twice"));
                // The list held only the one note added before.
                Assert.Equal(new[] { "Forgot homework" }, listed);
                Assert.Equal("Forgot homework twice", Note(3).Note);
                // the sync it starts ends before the server stops
                Until(() => Note(3).InSync == SyncState.OK);
            });
        }

        // Exports the notes of the students named through frmExportComments (output 1 clipboard,
        // 2 e-mail); returns the caption of the confirming message box.
        static string Export(frmMain frm, int output, params string[] students)
        {
            // The export dialog is the first step. The box confirming the export is the second;
            // its caption is kept and the box is closed.
            string caption = null;
            Answer(() => Press(frm, "btnExport"), f =>
            {
                // Index 1 sends to the clipboard and index 2 by e-mail, as the captions asserted
                // below show.
                Find<ComboBox>(f, "dropOutput").SelectedIndex = output;
                var list = Find<miList>(f, "lvu");
                // Only rows whose first cell text matches a given name are clicked, which ticks
                // them; the others stay unticked.
                for (int row = 0; row < list.DataSets[0].Count; row++)
                    if (students.Contains(list.Cell(0, row).Text))
                        Click(list.Cell(0, row));
                CloseWith()(f);
            }, f =>
            {
                caption = f.Text;
                f.Close();
            });
            return caption;
        }

        [Fact]
        public void ExportSendsTheTickedStudentsNotesToTheClipboardAndByEMail()
        {
            OnStudentsScreen((frm, server) =>
            {
                // Each of students 1, 2 and 3 gets one note dated today, whose text includes the
                // student's name, so each export can be checked by name.
                foreach (int student in new[] { 1, 2, 3 })
                {
                    var note = new StudentNotes();
                    note.LoadNew();
                    note.ForDate = DateTime.Today;
                    note.StudentID = student;
                    note.Note = "Note on " + note.StudentName;
                    note.SaveData();
                }

                Assert.Equal("Clipboard", Export(frm, 1, "Noah Patel", "Amelia Smith"));
                string text = Clipboard.GetText();
                Assert.Contains("Note on Noah Patel", text);
                Assert.Contains("Note on Amelia Smith", text);
                Assert.DoesNotContain("Oliver", text);

                // The server writes each mail it sends as a file in outbox. The wait ends on
                // exactly one file, which must hold the teacher's address and only the one
                // student's notes.
                Assert.Equal("E-mail", Export(frm, 2, "Oliver Smith"));
                string outbox = Path.Combine(server.DataFolder, "outbox");
                Until(() => Directory.Exists(outbox) && Directory.GetFiles(outbox).Length == 1);
                string mail = File.ReadAllText(Directory.GetFiles(outbox)[0]);
                Assert.Contains("areid@demo.school", mail);
                Assert.Contains("<b>Oliver Smith</b>", mail);
                Assert.Contains("Note on Oliver Smith", mail);
                Assert.DoesNotContain("Noah", mail);
            });
        }
    }
}
