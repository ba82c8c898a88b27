using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms;
using Lanvoza.WinForms.Controls;
using Lanvoza.WinForms.Fragments;
using Lanvoza.WinForms.Popups;
using Xunit;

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
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        readonly string _url = WebService.ServerUrl;
        readonly TestDb _db = new TestDb();
        readonly frmMain _frm;
        readonly fragStudents _students;
        readonly Control _screen;

        public BehaviourRollTests()
        {
            WebService.ServerUrl = "http://127.0.0.1:9/";
            _db.OpenUserDatabase();
            TestDb.Import("{ObjectName:'School',ACTION:'A',ID:1,EnableRollMarking:true,EnableBehaviour:true}");
            TestDb.Import("{ObjectName:'Staff',ACTION:'A',ID:1,FirstName:'Ann',LastName:'Lee',DaysInTimeTable:5,TimetableStartingDay:1}");
            TestDb.Import("{ObjectName:'Terms',TermNo:1,FromDate:'2026-09-01',ToDate:'2026-12-18'}");
            TestDb.Import("{ObjectName:'Class',ACTION:'A',ID:10,ClassCode:'7A',ClassName:'Maths 7A'}");
            TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:100,FirstName:'Bea',LastName:'Cole'}");
            TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:101,FirstName:'Al',LastName:'Dunn'}");
            TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:1,StudentID:100,ClassID:10}");
            TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:2,StudentID:101,ClassID:10}");
            TestDb.Import("{ObjectName:'TimeTable',ACTION:'A',ID:5,PeriodNo:1,StartTime:900,ClassID:10,DayNo:" + TimeTable.DayInCycle(Monday) + "}");
            TestDb.Import("{ObjectName:'BehaviourComments',ACTION:'A',ID:'C1',Comment:'Excellent work',OrderNo:1}");
            _frm = new frmMain();
            _frm.Show();
            Application.DoEvents();
            Find<CheckBox>(_frm, "chkStudents").Checked = true;
            _students = (fragStudents)typeof(frmMain).GetField("_students", Hidden).GetValue(_frm);
            _screen = _students.pnl;
        }

        public void Dispose()
        {
            _frm.Dispose();
            _db.Dispose();
            WebService.ServerUrl = _url;
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        // A click on a miList cell, as the mouse gives it.
        static void Click(Control cell)
        {
            typeof(Control).GetMethod("OnClick", Hidden).Invoke(cell, new object[] { EventArgs.Empty });
        }

        // Answers the next modal dialog T: prepare runs on it, then its button is clicked.
        static void Answer<T>(string button, Action<T> prepare = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                prepare?.Invoke(dialog);
                Find<Button>(dialog, button).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void AnAwardAddedListsUnderTheStudentAndADeletedOneGoes()
        {
            Find<CheckBox>(_screen, "chk2").Checked = true;
            Click(Find<miList>(_screen, "lvu2").Cell(0, 0));
            Answer<frmBehaviourEdit>("btnDone", f => Find<ListBox>(f, "lstComments").SelectedIndex = 0);
            Find<Button>(_screen, "btnBehaviourAdd").PerformClick();

            var lvuBehaviour = Find<miList>(_screen, "lvuBehaviour");
            Assert.Equal("Excellent work", lvuBehaviour.UnpackBehaviours(0).Single().Comment);
            Assert.Equal("Excellent work", Behaviour.BehaviourListForStudent(100).Single().Comment);
            Assert.Empty(Behaviour.BehaviourListForStudent(101));

            Click(lvuBehaviour.Cell(0, 0));
            Answer<frmConfirmation>("btnYes");
            var btnTrash = Find<Button>(_screen, "btnTrash");
            btnTrash.PerformClick();
            Assert.Empty(Behaviour.BehaviourListForStudent(100));
            Assert.Empty(lvuBehaviour.UnpackBehaviours(0));
            Assert.False(btnTrash.Enabled);
            Assert.True(_frm.SyncingActive);
        }

        [Fact]
        public void ARollMarkedSavesOneAttendeeRowPerStudentWithItsTick()
        {
            typeof(fragStudents).GetField("_rollDate", Hidden).SetValue(_students, Monday);
            Find<CheckBox>(_screen, "chk1").Checked = true;
            var lvu1 = Find<miList>(_screen, "lvu1");
            Click(lvu1.Cell(0, 0));
            Find<Button>(_screen, "btnRollMark").PerformClick();
            Click(lvu1.Cell(1, 1));
            Find<Button>(_screen, "btnRollDone").PerformClick();

            var roll = new RollAttendance();
            roll.LoadData(RollAttendance.ListOfClassses(Monday).Single().Key);
            Assert.Equal(10, roll.ClassID);
            Assert.Equal(new[] { "100 Present", "101 Absent" }, roll.Attendees.Select(a => a.StudentID + " " + a.Status));
            Assert.True(Find<Button>(_screen, "btnRollAmend").Visible);
        }
    }
}
