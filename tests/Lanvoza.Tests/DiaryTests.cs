/*
 * Runs the Diary screen end to end. SignIn fills a user database for one teacher and returns the
 * term's first Monday. WithDiary wraps each test in a fresh database and a shown main window, and
 * hands the test that window's private diary fragment. Tests reach the left and right panels
 * through private fields, click list cells, press buttons and answer dialogs with chains of
 * handlers, such as opening a picker, picking a button by its text and typing. After each step
 * they check the lists, the labels and, by SQL, the rows written to the user database.
 */
using System;
using System.Collections;
using System.Linq;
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
    /// The Diary screen of the main window, driven as a user does: its buttons and list rows are
    /// clicked and the dialogs they open are answered from a timer.
    /// </summary>
    public class DiaryTests
    {
        /// <summary>
        /// Clicks the first button in the dialog's pnl whose text starts with the given text; First
        /// throws when none does.
        /// </summary>
        static Action<Form> Pick(string text)
        {
            return f => ((Button)Find<Control>(f, "pnl").Controls.Cast<Control>().First(c => c.Text.StartsWith(text))).PerformClick();
        }

        /// <summary>
        /// Ms Reid (101) of the server stand-in's school, her classes and students, and day 1 of her
        /// timetable on the first Monday of next month, the first day of a term.
        /// </summary>
        static DateTime SignIn(TestDb db)
        {
            db.OpenUserDatabase("DEMO", 101);
            // Starts from the first of next month and walks forward to its first Monday, so the
            // term starts ahead of today on a weekday; if that first is a Thursday, four days are
            // added.
            DateTime next = DateTime.Today.AddMonths(1);
            DateTime monday = new DateTime(next.Year, next.Month, 1);
            while (monday.DayOfWeek != DayOfWeek.Monday)
                monday = monday.AddDays(1);
            // Teacher 101 runs a five-day cycle over a 60-day term. Class 11 holds all three
            // students and class 12 only student 1. Day 1 has class 11 at 900 and class 12 at
            // 1120, and day 2 has only class 12.
            string[] rows =
            {
                "{ObjectName:'Staff',ACTION:'A',ID:101,Title:'Ms',FirstName:'Anna',LastName:'Reid',DaysInTimeTable:5,TimetableStartingDay:1}",
                "{ObjectName:'User',ID:101,UserType:2}",
                "{ObjectName:'Terms',ID:1,TermNo:1,FromDate:'" + monday.formatAnsiDate() + "',ToDate:'" + monday.AddDays(60).formatAnsiDate() + "'}",
                "{ObjectName:'Class',ACTION:'A',ID:11,ClassCode:'7MA',ClassName:'Year 7 Maths',IsDeleted:false}",
                "{ObjectName:'Class',ACTION:'A',ID:12,ClassCode:'8SC',ClassName:'Year 8 Science',IsDeleted:false}",
                "{ObjectName:'Student',ACTION:'A',ID:1,FirstName:'Oliver',LastName:'Smith'}",
                "{ObjectName:'Student',ACTION:'A',ID:2,FirstName:'Amelia',LastName:'Smith'}",
                "{ObjectName:'Student',ACTION:'A',ID:3,FirstName:'Noah',LastName:'Patel'}",
                "{ObjectName:'StudentClasses',ACTION:'A',ID:1,StudentID:1,ClassID:11}",
                "{ObjectName:'StudentClasses',ACTION:'A',ID:2,StudentID:2,ClassID:11}",
                "{ObjectName:'StudentClasses',ACTION:'A',ID:3,StudentID:3,ClassID:11}",
                "{ObjectName:'StudentClasses',ACTION:'A',ID:4,StudentID:1,ClassID:12}",
                "{ObjectName:'TimeTable',ACTION:'A',ID:1,StaffID:101,DayNo:1,PeriodNo:1,StartTime:900,RoomName:'M1',ClassID:11}",
                "{ObjectName:'TimeTable',ACTION:'A',ID:2,StaffID:101,DayNo:1,PeriodNo:3,StartTime:1120,RoomName:'S2',ClassID:12}",
                "{ObjectName:'TimeTable',ACTION:'A',ID:3,StaffID:101,DayNo:2,PeriodNo:1,StartTime:900,RoomName:'M1',ClassID:12}"
            };
            // Each row goes through the importer on its own, in the order listed.
            foreach (string row in rows)
                TestDb.Import(row);
            return monday;
        }

        /// <summary>
        /// The form is closed inside its using block and disposed before the database goes.
        /// </summary>
        static void WithDiary(Action<fragDiary, DateTime> job)
        {
            using (var db = new TestDb())
            {
                DateTime day = SignIn(db);
                using (var frm = new frmMain())
                {
                    frm.Show();
                    Application.DoEvents();
                    job(Field<fragDiary>(frm, "_diary"), day);
                    frm.Close();
                }
            }
        }

        /// <summary>
        /// Reads one text value from the signed-in user's database, for checks on the stored rows.
        /// </summary>
        static string Text(string sql)
        {
            return MessageBoard.DataManager.ExecuteText(sql);
        }

        [Fact]
        public void LessonPlansOfADayAreAddedDeletedAndGiveHomework()
        {
            WithDiary((diary, monday) =>
            {
                var left = Field<fragDiaryLessonPlanLeft>(diary, "_planLeft");
                var right = Field<fragDiaryLessonPlanRight>(diary, "_planRight");
                var lvu = Find<miList>(left.pnl, "lvu");
                Func<LessonPlan[]> plans = () => lvu.DataSets[0].Cast<LessonPlan>().ToArray();

                // next month, then its first Monday from the day picker: that day's timetable
                Press(left.pnl, "btnNext");
                // btnNext moves the calendar to next month, and the day picker's button for the
                // Monday's day number sets CurrentDate to it.
                Answer(() => Press(left.pnl, "btnDayOfMonth"), Pick(monday.Day.ToString()));
                Assert.Equal(monday, MessageBoard.CurrentDate);
                // Each of day 1's slots gets an unsaved plan, listed by start time; 1120 shows as
                // 11:20 AM.
                Assert.Equal(new[] { "Year 7 Maths (9:00 AM)", "Year 8 Science (11:20 AM)" },
                    plans().Select(p => p.ClassName + " (" + p.StartTime.formatTime(true) + ")"));
                Assert.True(plans().All(p => p.IsNew));

                // the Maths slot's plan, saved through the right panel
                Click(lvu.Cell(0, 0));
                // Editing the selected Maths plan saves both its text and a homework title, which
                // is used later.
                Answer(() => Press(right.pnl, "btnEdit"), f =>
                {
                    Find<Control>(f, "txtPlan").Text = "Fractions";
                    Type("txtHomeworkTitle", "Fractions sheet")(f);
                });
                LessonPlan maths = plans()[0];
                Assert.False(maths.IsNew);
                Assert.Equal("Fractions", Text("select Plan from tblLessonPlan where ID = '" + maths.ID + "'"));

                // a plan added for the Science slot is shown, and the trash deletes that one
                Answer(() => Press(right.pnl, "btnAdd"), Open("datClass"), Pick("Year 8 Science"), Type("txtPlan", "Density"));
                LessonPlan science = plans()[1];
                Assert.Equal("Density", science.Plan);
                Assert.Equal("11:20 AM - Year 8 Science", Find<Control>(right.pnl, "lblPlanTitle").Text);
                Answer(() => Press(right.pnl, "btnTrash"), CloseWith("btnYes"));
                // The delete is soft: IsDeleted becomes 1 for the Science plan and stays 0 for
                // Maths.
                Assert.Equal("1", Text("select IsDeleted from tblLessonPlan where ID = '" + science.ID + "'"));
                Assert.Equal("0", Text("select IsDeleted from tblLessonPlan where ID = '" + maths.ID + "'"));
                // and goes up to the server as a delete
                Assert.Equal("D", LessonPlan.AllDataForUpload().Select(r => r.JSONRow()).Single(r => (string)r["ID"] == science.ID)["ACTION"]);

                // homework from the Maths plan: for its class and students, and the plan is marked
                Click(lvu.Cell(0, 0));
                Answer(() => Press(right.pnl, "btnHomework"), CloseWith());
                // The homework takes the plan's class 11, the typed title and the class's three
                // students, stored here as 3,2,1.
                Assert.Equal("11|Fractions sheet|3,2,1", Text("select ClassID||'|'||Task||'|'||ForStudents from tblHomework"));
                Assert.Equal("1", Text("select HomeworkGenerated from tblLessonPlan where ID = '" + maths.ID + "'"));
                // Once homework exists, the panel shows it as generated and hides the button.
                Assert.True(Find<Control>(right.pnl, "lblGenerated").Visible);
                Assert.False(Find<Control>(right.pnl, "btnHomework").Visible);
            });
        }

        [Fact]
        public void AssignmentsAreAddedEditedDeletedWithTheirProgress()
        {
            WithDiary((diary, monday) =>
            {
                var left = Field<fragDiaryAssignmentsLeft>(diary, "_assignmentsLeft");
                var right = Field<fragDiaryAssignmentsRight>(diary, "_assignmentsRight");
                var lvu = Find<miList>(left.pnl, "lvu");
                // Switches the diary's left and right panels to Assignments.
                Click(Find<Control>(diary.pnl, "chkAssignments"));

                // no status rows yet: no progress, not a division by zero
                var unsaved = new Assignment();
                unsaved.LoadNew();
                unsaved.CalculateAssignmentStats();
                Assert.Equal(0, unsaved.StartedPct);

                // for Year 7 Maths (the first class), all its students ticked
                Answer(() => Press(right.pnl, "btnAdd"), Open("datClass"),
                    f =>
                    {
                        // Done shows once the student page has slid in
                        Click(Find<miList>(f, "lvuClasses").Cell(0, 0));
                        // Done can't be clicked until the student page has slid in, so messages
                        // are pumped until CanSelect turns true.
                        var done = Find<Button>(f, "btnDone");
                        while (!done.CanSelect)
                            Application.DoEvents();
                        done.PerformClick();
                    },
                    Type("txtTask", "Poster"));
                // The left list holds a single data set, and the new assignment is its first item.
                var added = (Assignment)lvu.DataSets.Cast<IList>().Single()[0];
                Assert.Equal("Year 7 Maths - Poster", lvu.Cell(0, 0).Text);
                Assert.Equal("0%", Find<Control>(right.pnl, "lblStartedPct").Text);
                Assert.Equal("0%", Find<Control>(right.pnl, "lblDonePct").Text);

                Answer(() => Press(right.pnl, "btnEdit"), Type("txtTask", "Poster (A3)"));
                Assert.Equal("Year 7 Maths - Poster (A3)", lvu.Cell(0, 0).Text);
                Assert.Equal("Poster (A3)", Text("select Task from tblAssignment where ID = '" + added.ID + "'"));

                string[] students = null;
                // Clicking the progress panel opens one stats cell per student; the names are
                // collected and the dialog closed.
                Answer(() => Click(Find<Control>(right.pnl, "pnlProgress")), f =>
                {
                    students = Find<Control>(f, "lvu").Controls.OfType<cellTaskStats>().Select(c => c.Stats.StudentName).ToArray();
                    f.Close();
                });
                // The asserted order is by last name, then first name.
                Assert.Equal(new[] { "Noah Patel", "Amelia Smith", "Oliver Smith" }, students);

                Answer(() => Press(right.pnl, "btnTrash"), CloseWith("btnYes"));
                Assert.Empty(lvu.DataSets);
                Assert.Equal("1", Text("select IsDeleted from tblAssignment where ID = '" + added.ID + "'"));
                // After the delete the right panel shows no task.
                Assert.Equal("", Find<Control>(right.pnl, "lblTask").Text);

                // one set by another teacher is shown by her name for students, not as "Me"
                TestDb.Import("{ObjectName:'Staff',ACTION:'A',ID:103,FirstName:'Lucy',LastName:'Chen'}");
                TestDb.Import("{ObjectName:'User',ID:103,UserType:2}");
                TestDb.Import("{ObjectName:'Assignment',ACTION:'A',ID:'A3',Task:'Rock cycle model',ClassID:12,CreatorID:103,ForStudents:'1',StartedStudents:'1',CompletedStudents:''}");
                diary.RefreshDataSet(SyncFlags.Assignments);
                Click(lvu.Cell(0, 0));
                Assert.StartsWith("Created by Lucy Chen", Find<Control>(right.pnl, "lblAuthor").Text);
            });
        }
    }
}
