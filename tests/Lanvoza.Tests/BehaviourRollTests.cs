/*
 * Builds a school with one class and two students, with roll marking and behaviour turned on, all
 * through the importers. It then opens the main window on its Students screen and checks awards,
 * notes and roll marks in both the UI lists and Core's own queries. The constructor's order
 * matters: the user database is opened before any import, and the form is created only once every
 * row is in. xUnit builds a fresh instance for each test and calls Dispose after it, which closes
 * the form before the database it reads.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Fragments;
using Xunit;
using static Lanvoza.Tests.Ui;

namespace Lanvoza.Tests
{
    /// <summary>
    /// The Students screen's Behaviour and Roll marking sections in the main window, on a user
    /// database filled through the importers. No server answers, so the syncs fail quietly.
    /// </summary>
    public class BehaviourRollTests : IDisposable
    {
        // A Monday of the term imported below.
        static readonly DateTime Monday = new DateTime(2026, 12, 14);

        /// <summary>
        /// Disposed after the form in Dispose, so the window never outlives its data.
        /// </summary>
        readonly TestDb _db = new TestDb();
        readonly frmMain _frm;
        readonly fragStudents _students;
        readonly Control _screen;

        public BehaviourRollTests()
        {
            _db.OpenUserDatabase();
            TestDb.Import("{ObjectName:'School',ACTION:'A',ID:1,EnableRollMarking:true,EnableBehaviour:true}");
            TestDb.Import("{ObjectName:'Staff',ACTION:'A',ID:1,FirstName:'Ann',LastName:'Lee',DaysInTimeTable:5,TimetableStartingDay:1}");
            TestDb.Import("{ObjectName:'Terms',TermNo:1,FromDate:'2026-09-01',ToDate:'2026-12-18'}");
            TestDb.Import("{ObjectName:'Class',ACTION:'A',ID:10,ClassCode:'7A',ClassName:'Maths 7A'}");
            TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:100,FirstName:'Bea',LastName:'Cole'}");
            TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:101,FirstName:'Al',LastName:'Dunn'}");
            TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:1,StudentID:100,ClassID:10}");
            TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:2,StudentID:101,ClassID:10}");
            // DayNo is derived from Monday through TimeTable.DayInCycle rather than fixed, so the
            // single period falls on that Monday wherever it sits in the five-day cycle.
            TestDb.Import("{ObjectName:'TimeTable',ACTION:'A',ID:5,PeriodNo:1,StartTime:900,ClassID:10,DayNo:" + TimeTable.DayInCycle(Monday) + "}");
            // The only stock comment, so it is index 0 of the list the award dialog shows.
            TestDb.Import("{ObjectName:'BehaviourComments',ACTION:'A',ID:'C1',Comment:'Excellent work',OrderNo:1}");
            _frm = new frmMain();
            _frm.Show();
            // Lets the shown form process its pending messages before any control is searched for.
            Application.DoEvents();
            // Ticking chkStudents brings up the Students screen; its fragment is then read from a
            // private field of the form.
            Find<CheckBox>(_frm, "chkStudents").Checked = true;
            _students = Field<fragStudents>(_frm, "_students");
            _screen = _students.pnl;
        }

        public void Dispose()
        {
            _frm.Dispose();
            _db.Dispose();
        }

        [Fact]
        public void AnAwardAddedListsUnderTheStudentAndADeletedOneGoes()
        {
            // chk2 opens the Behaviour section; row 0 of its list lvu2 is taken as student 100, as
            // the asserts below check.
            Find<CheckBox>(_screen, "chk2").Checked = true;
            Click(Find<miList>(_screen, "lvu2").Cell(0, 0));
            // The add dialog is answered by selecting the first stock comment and closing, so the
            // award goes to the selected student and no one else.
            Answer(() => Press(_screen, "btnBehaviourAdd"), f =>
            {
                Find<ListBox>(f, "lstComments").SelectedIndex = 0;
                CloseWith()(f);
            });

            var lvuBehaviour = Find<miList>(_screen, "lvuBehaviour");
            Assert.Equal("Excellent work", lvuBehaviour.UnpackBehaviours(0).Single().Comment);
            Assert.Equal("Excellent work", Behaviour.BehaviourListForStudent(100).Single().Comment);
            Assert.Empty(Behaviour.BehaviourListForStudent(101));

            // Selecting the award row lets the trash button act on it; answering Yes removes it
            // from the database and the list, and leaves the button disabled.
            Click(lvuBehaviour.Cell(0, 0));
            var btnTrash = Find<Button>(_screen, "btnTrash");
            Answer(btnTrash.PerformClick, CloseWith("btnYes"));
            Assert.Empty(Behaviour.BehaviourListForStudent(100));
            Assert.Empty(lvuBehaviour.UnpackBehaviours(0));
            Assert.False(btnTrash.Enabled);
            // The delete still starts a sync, which is reported active although nothing answers.
            Assert.True(_frm.SyncingActive);
        }

        [Fact]
        public void EachFilterFlagsEveryStudentANoteNamesOnce()
        {
            // Note b1 names both students and b2 names 100 again, so each filter must list a
            // student once with HasAwards set, not once per note.
            TestDb.Import("{ObjectName:'Behaviour',ACTION:'A',ID:'b1',Comment:'Team work',StudentID:'100,101'}");
            TestDb.Import("{ObjectName:'Behaviour',ACTION:'A',ID:'b2',Comment:'Tidy desk',StudentID:'100'}");
            foreach (var groups in new[] { Behaviour.ListMyClasses(), Behaviour.ListYearLevels(), Behaviour.ListWholeSchool() })
                Assert.Equal(new[] { "100 True", "101 True" }, groups.SelectMany(g => g.Items).Select(s => s.ID + " " + s.HasAwards).OrderBy(t => t));
        }

        [Fact]
        public void ANoteGoesToTheStudentOfClassesNotToTheOnePickedInBehaviour()
        {
            // Row 0, column 1 of the Classes list is student 101; a different row is then picked
            // in Behaviour, and the note added from Classes must still go to 101.
            Click(Find<miList>(_screen, "lvu0").Cell(0, 1));
            Find<CheckBox>(_screen, "chk2").Checked = true;
            Click(Find<miList>(_screen, "lvu2").Cell(0, 0));
            Find<CheckBox>(_screen, "chk0").Checked = true;
            Answer(() => Press(_screen, "btnCommentAdd"), Type("txt", "Late"));
            Assert.Equal("Late", StudentNotes.ListOfCommentsForStudent(101).Single().Note);
        }

        [Fact]
        public void ARollMarkedSavesOneAttendeeRowPerStudentWithItsTick()
        {
            // The roll date is private, so reflection sets it to the Monday on which class 10 has
            // its only period.
            typeof(fragStudents).GetField("_rollDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_students, Monday);
            Find<CheckBox>(_screen, "chk1").Checked = true;
            var lvu1 = Find<miList>(_screen, "lvu1");
            // Selecting the class and pressing Mark starts marking; the click on row 1, column 1
            // changes the second student's mark, leaving the first Present, as the asserts expect.
            Click(lvu1.Cell(0, 0));
            Press(_screen, "btnRollMark");
            Click(lvu1.Cell(1, 1));
            Press(_screen, "btnRollDone");

            // The saved roll is read back through Core: the only class with a roll that Monday is
            // loaded by its key, and it must hold one row per enrolled student.
            var roll = new RollAttendance();
            roll.LoadData(RollAttendance.ListOfClasses(Monday).Single().Key);
            Assert.Equal(10, roll.ClassID);
            Assert.Equal(new[] { "100 Present", "101 Absent" }, roll.Attendees.Select(a => a.StudentID + " " + a.Status));
            // Once the roll is done, the screen offers Amend instead of Mark.
            Assert.True(Find<Button>(_screen, "btnRollAmend").Visible);
        }
    }
}
