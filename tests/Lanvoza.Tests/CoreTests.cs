/*
 * Exercises Core with no window: each test opens its own TestDb, fills it by SQL or the importers,
 * and reads the results back through Core's lists, loaders and upload rows. The schema test
 * reopens one file to check the upgrade from version 26 to 27. The list test keeps one database
 * across many imports, so later updates, deletes and duplicate names act on earlier rows. The
 * remaining tests cover date texts stored as strings, localized texts, local sign-in and a server
 * call that fails.
 */
using System;
using System.IO;
using System.Linq;
using Lanvoza.Core;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Core on a real SQLite file: the schema, imported rows read back through Core's own lists,
    /// and the date texts the given SQL compares with.
    /// </summary>
    public class CoreTests
    {
        [Fact]
        public void SchemaCreatesVersion27AndASecondOpenKeepsIt()
        {
            using (var db = new TestDb())
            {
                // A bare DataManager, so the schema can be opened on a file of the test's choosing
                // inside the TestDb folder.
                var dm = new DataManager();
                string file = Path.Combine(db.Folder, "schema.db");

                // A new file gets the full schema at version 27.
                Schema.OpenDatabase(dm, MessageBoard.FileManager, file);
                Assert.Equal(27, dm.ExecuteValue("select DatabaseVersion from tblSystem"));
                // A class row written before the downgrade must survive the upgrade.
                dm.Execute("insert into tblClass (ID,ClassCode,ClassName,IsDeleted) values (1,'7A','Maths',0)");
                // back to version 26, which had none of the page tables: the upgrade adds them all
                foreach (string table in new[] { "Page", "PageElement", "PageFonts", "PageColors", "PageValues" })
                    dm.Execute("drop table tbl" + table);
                dm.Execute("update tblSystem set DatabaseVersion = 26");
                // Closing and reopening takes the upgrade path, which has to recreate the dropped
                // tables and raise the version.
                dm.CloseDatabase();

                Schema.OpenDatabase(dm, MessageBoard.FileManager, file);
                // Still one system row: the upgrade updates the row and does not add a second.
                Assert.Equal(1, dm.ExecuteValue("select count(*) from tblSystem"));
                Assert.Equal(27, dm.ExecuteValue("select DatabaseVersion from tblSystem"));
                Assert.Equal("Maths", dm.ExecuteText("select ClassName from tblClass where ID = 1"));
                // The recreated page tables exist and start empty.
                Assert.Equal(0, dm.ExecuteValue("select count(*) from tblPageValues"));
                dm.CloseDatabase();
            }
        }

        [Fact]
        public void ImportedRowsReadBackThroughCoreLists()
        {
            using (var db = new TestDb())
            {
                // The user database is opened before the imports, which write into it.
                db.OpenUserDatabase();
                TestDb.Import("{ObjectName:'School',ACTION:'A',ID:1,StudentPhotosPath:'http://127.0.0.1/files/photos/'}");
                TestDb.Import("{ObjectName:'Staff',ACTION:'A',ID:1,FirstName:'Ann',LastName:'Lee',DaysInTimeTable:10,TimetableStartingDay:1}");
                TestDb.Import("{ObjectName:'Terms',TermNo:1,FromDate:'2025-01-06',ToDate:'2025-12-19'}");
                TestDb.Import("{ObjectName:'Class',ACTION:'A',ID:10,ClassCode:'7A',ClassName:'Maths 7A'}");
                TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:100,FirstName:'Bea',LastName:'Cole'}");
                TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:101,FirstName:'Al',LastName:'Dunn',PreferredName:'Ally'}");
                TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:1,StudentID:100,ClassID:10}");
                TestDb.Import("{ObjectName:'StudentClasses',ACTION:'A',ID:2,StudentID:101,ClassID:10}");
                // Wednesday 12 March 2025 is school day 48 of the term: day 8 of a 10-day cycle.
                Assert.Equal(SyncFlags.Timetable | SyncFlags.LessonPlan,
                    TestDb.Import("{ObjectName:'TimeTable',ACTION:'A',ID:5,DayNo:8,PeriodNo:2,StartTime:900,RoomName:'B12',ClassID:10}"));
                // The plan carries no room; the Room checked below is B12, the room of class 10's
                // slot at the same start time.
                TestDb.Import("{ObjectName:'LessonPlan',ACTION:'A',ID:'p1',ClassID:10,ForDate:'2025-03-12',StartTime:900,Plan:'Fractions'}");

                // The imported staff row is read back as the current teacher, with FullName made
                // from first and last name.
                Assert.Equal("Ann Lee", MessageBoard.CurrentTeacher.FullName);
                Assert.Equal("http://127.0.0.1/files/photos/", MessageBoard.School.StudentPhotosPath);
                Assert.Equal("Maths 7A", Class.SubjectList().Single(c => c.ID == 10).Text);
                // A preferred name appears in brackets after the first name.
                Assert.Equal(new[] { "Bea Cole", "Al (Ally) Dunn" }, StudentClasses.ListOfStudentsInClass(10).Select(s => s.Text));
                // With one class, the grouped list has a single group keyed by class name, holding
                // both students.
                var group = StudentClasses.ListOfStudentsInClasses().Single();
                Assert.Equal("Maths 7A", group.Key);
                Assert.Equal(new[] { 100, 101 }, group.Items.Select(s => s.ID));

                var wednesday = new DateTime(2025, 3, 12);
                // DayInCycle gives 0 for a Saturday and for a day before the term's first day.
                Assert.Equal(8, TimeTable.DayInCycle(wednesday));
                Assert.Equal(0, TimeTable.DayInCycle(new DateTime(2025, 3, 15)));
                Assert.Equal(0, TimeTable.DayInCycle(new DateTime(2025, 1, 3)));
                var plan = LessonPlan.ListOfLessonPlans(wednesday).Single();
                Assert.Equal("Fractions", plan.Plan);
                Assert.Equal("Maths 7A", plan.ClassName);
                Assert.Equal("B12", plan.Room);

                // SubjectListForToday reads MessageBoard.CurrentDate, so it is set to the
                // Wednesday; the class's Value is its slot start time, 900.
                MessageBoard.CurrentDate = wednesday;
                Assert.Equal(900, Class.SubjectListForToday().Single().Value);

                // updates keep the fields they carry; a class deleted on the server leaves the lists
                TestDb.Import("{ObjectName:'Appointment',ACTION:'A',ID:'ap1',ForDate:'2025-03-12',ForTime:930,Duration:45,ClassID:10,ForStudents:'100'}");
                var appointment = new Appointment();
                // LoadData finds the appointment by its text ID; ClassID comes back as imported.
                appointment.LoadData("ap1");
                Assert.Equal(10, appointment.ClassID);
                // The note's CreatorKey matches this user key, and CreatorName is then expected to
                // be the current teacher's first name.
                MessageBoard.CurrentUser.UserKey = "ann";
                TestDb.Import("{ObjectName:'Note',ACTION:'A',ID:'n1',Title:'Trip',CreatorKey:'ann',CreatedOn:'2025-03-01 08:30:00'}");
                var note = new Note();
                note.LoadData("n1");
                // The stored created-on text comes back as a DateTime exact to the second.
                Assert.Equal(new DateTime(2025, 3, 1, 8, 30, 0), note.CreatedOn);
                Assert.Equal("Ann", note.CreatorName);
                // An update that carries IsDeleted true removes the class from SubjectList.
                TestDb.Import("{ObjectName:'Class',ACTION:'U',ID:10,ClassCode:'7A',ClassName:'Maths 7A',IsDeleted:true}");
                Assert.Empty(Class.SubjectList());

                // two students of one name keep one group each, in due order
                TestDb.Import("{ObjectName:'Student',ACTION:'A',ID:102,FirstName:'Bea',LastName:'Cole'}");
                // Each entry closes the quoted ID and appends further fields:
                // "h1',Due:'2025-03-10',ForStudents:'100" inside ID:'...' gives
                // ID:'h1',Due:'2025-03-10',ForStudents:'100'. One string therefore builds both a
                // homework row and an assignment row.
                string[] homework = { "h1',Due:'2025-03-10',ForStudents:'100", "h2',Due:'2025-03-11',ForStudents:'102", "h3',Due:'2025-03-12',ForStudents:'100" };
                foreach (string h in homework)
                {
                    TestDb.Import("{ObjectName:'Homework',ACTION:'A',ClassID:10,ID:'" + h + "'}");
                    TestDb.Import("{ObjectName:'Assignment',ACTION:'A',ClassID:10,ID:'" + h + "'}");
                }
                // Groups are per student, not per name: 100 gets h3 before h1, the later due date
                // first, and 102 gets h2, so the two students of the same name stay apart.
                Assert.Equal(new[] { "h3 h1", "h2" }, Homework.StudentHomework().Select(g => string.Join(" ", g.Items.Select(i => i.ID))));
                Assert.Equal(new[] { "h3 h1", "h2" }, Assignment.StudentAssignments().Select(g => string.Join(" ", g.Items.Select(i => i.ID))));
            }
        }

        [Fact]
        public void TimesAndDaysCarryAndUploadRowsSendEveryDate()
        {
            using (var db = new TestDb())
            {
                db.OpenUserDatabase();
                // EndTime adds Duration minutes to an hhmm time: 930 plus 45 minutes is 1015.
                // Setting EndTime to 1010 turns the Duration back into 40.
                var appointment = new Appointment { ForTime = 930, Duration = 45 };
                Assert.Equal(1015, appointment.EndTime);
                appointment.EndTime = 1010;
                Assert.Equal(40, appointment.Duration);
                // The list starts at the first day of the given date's month, written with its
                // weekday and an ordinal suffix.
                Assert.Equal("Sat 1st", Utils.ListOfDaysWithSuffixes(new DateTime(2025, 3, 12))[0]);

                var assignment = new Assignment();
                // LoadNew gives a blank record to fill; JSONRow writes Completed to the second in
                // the ANSI date-time text.
                assignment.LoadNew();
                assignment.Completed = new DateTime(2025, 3, 12, 14, 0, 0);
                Assert.Equal("2025-03-12 14:00:00", assignment.JSONRow()["Completed"]);
                var note = new Note();
                note.LoadNew();
                // Saving gives the note a stored row. MarkAsRead stamps ReadAt, and after a reload
                // the upload row sends it as the same text formatAnsiDateTime makes.
                note.SaveData();
                note.MarkAsRead();
                note.LoadData(note.ID);
                Assert.Equal(note.ReadAt.formatAnsiDateTime(), note.JSONRow()["ReadAt"]);
            }
        }

        [Fact]
        public void StoredDateTextsMatchTheAnsiFormats()
        {
            using (var db = new TestDb())
            {
                // The system database is used, since this test opens no user database.
                IDataManager dm = MessageBoard.SystemDataManager;
                dm.Execute("create table tblDates (D text, DT text)");
                var when = new DateTime(2025, 3, 12, 14, 5, 9);
                // MinValue is included so the empty date round-trips as well.
                foreach (DateTime value in new[] { when, DateTime.MinValue })
                {
                    dm.Execute("delete from tblDates");
                    IDataStatement insert = dm.CreateStatement("insert into tblDates (D,DT) values (?,?)");
                    // The date parameter stores only the date part; the date-time parameter stores
                    // the full time to the second.
                    insert.AddParameterWithDate(value);
                    insert.AddParameterWithDateTime(value);
                    insert.ExecuteNonQuery();
                    insert.Close();

                    Assert.Equal(value.formatAnsiDate(), dm.ExecuteText("select D from tblDates"));
                    Assert.Equal(value.formatAnsiDateTime(), dm.ExecuteText("select DT from tblDates"));
                    IDataStatement select = dm.CreateStatement("select D,DT from tblDates");
                    select.Open();
                    Assert.True(select.ReadRow());
                    Assert.Equal(value.Date, select.ColumnDate(0));
                    Assert.Equal(value, select.ColumnDateTime(1));
                    // After the last row, ReadRow is false and ColumnString gives null.
                    Assert.False(select.ReadRow());
                    Assert.Null(select.ColumnString(0));
                    select.Close();
                }
                // The exact texts are pinned here, because the round trip alone only shows that
                // writing and reading agree.
                Assert.Equal("2025-03-12", when.formatAnsiDate());
                Assert.Equal("0001-01-01 00:00:00", DateTime.MinValue.formatAnsiDateTime());
            }
        }

        [Fact]
        public void TextsComeFromTheDataFile()
        {
            using (var db = new TestDb())
            {
                // DueOn holds a placeholder that is filled here with the Today text, both taken
                // from the data file.
                ILocalize texts = MessageBoard.Localized;
                Assert.Equal("Due Today", string.Format(texts.Item("DueOn"), texts["Today"]));
                // An unknown key comes back unchanged.
                Assert.Equal("no.such.key", Localized.Item("no.such.key"));
                Assert.Equal("a\r\nb", texts.ToCrLf("a\nb"));
                Assert.Equal("a\nb", texts.ToLf("a\r\nb"));
            }
        }

        [Fact]
        public void LocalSignInOpensTheUserDatabase()
        {
            using (var db = new TestDb())
            {
                // A locally saved login whose password is stored as the data manager's hash of the
                // plain text.
                var user = new UserLogin { SchoolIdentifier = "TEST", UserID = 7, UserKey = "ann", UserType = UserType.Teacher };
                user.Password = MessageBoard.SystemDataManager.Hash("secret");
                user.SaveData();
                // IsValidUser returns the user ID on a match and 0 on a wrong password.
                Assert.Equal(7, SystemSchema.IsValidUser("ann", "secret", "TEST"));
                Assert.Equal(0, SystemSchema.IsValidUser("ann", "wrong", "TEST"));

                // With no server, the sign-in resolves locally; it sets the user, school and
                // teacher and opens the user database at version 27.
                Assert.Equal(LoginMode.Local, TestDb.SignIn("ann", "secret", "TEST"));
                Assert.Equal(7, MessageBoard.CurrentUser.UserID);
                Assert.NotNull(MessageBoard.School);
                Assert.NotNull(MessageBoard.CurrentTeacher);
                Assert.Equal(27, MessageBoard.DataManager.ExecuteValue("select DatabaseVersion from tblSystem"));
                // The school and user just signed in are remembered in Settings.
                var settings = new Settings();
                settings.LoadData();
                Assert.Equal("TEST", settings.LastSchoolIdentifier);
                Assert.Equal(7, settings.LastUserID);
            }
        }

        [Fact]
        public void AnUnreachableServerIsFailed()
        {
            // Result blocks until the send finishes; with no server answering, it ends as Failed
            // rather than throwing.
            using (var db = new TestDb())
                Assert.Equal(SyncFlags.Failed, WebService.SendEmail("s", "b", "a@b.c", "A").Result);
        }
    }
}
