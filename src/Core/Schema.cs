/*
 * Creates or upgrades the application's local database schema when the database file is opened.
 * OpenDatabase checks whether the file existed before opening it. A new file gets every table
 * built by CreateDatabase and is stamped with the current schema version. An existing file goes
 * through CheckDatabaseVersion, which applies chained upgrade steps from version 24 up to the
 * current version. Each private Table* method only builds and returns one "create table"
 * statement, so the same definition is used both for a fresh database and by any upgrade step that
 * recreates that table.
 */
using Lanvoza.Core;


// ReSharper disable once CheckNamespace
namespace Lanvoza.Core
{
    /// <summary>
    /// Stateless static helper; its only shared value is the schema version constant, and every
    /// table definition comes from a private builder method.
    /// </summary>
    public static class Schema
    {
        /// <summary>
        /// Current schema version, kept as a string so it can be dropped straight into the SQL
        /// text. It is written into tblSystem by CreateDatabase and by the final upgrade step, so
        /// it must equal the version the last branch of CheckDatabaseVersion produces. Raising it
        /// needs a matching new upgrade branch; otherwise existing files would be stamped with a
        /// version whose changes were never applied.
        /// </summary>
        private const string _dbSchemaVersion = "27";

        /// <summary>
        /// Entry point that opens dbFilename through db and then either builds a fresh schema or
        /// upgrades an existing one. It records whether the file exists before calling
        /// db.OpenDatabase, and it uses fm only for that existence check.
        /// </summary>
        public static void OpenDatabase(IDataManager db, IFileManager fm, string dbFilename)
        {
            // The trace of the filename is written only while AppConstants.Testing is true; normal
            // runs skip it.
            if (AppConstants.Testing)
            {
                MessageBoard.Trace($"OpenDatabase : {dbFilename}");
            }
            // The existence check comes before the open call, so the choice between creating and
            // upgrading depends on whether the file was there beforehand, not on anything the open
            // call itself does to the file.
            bool dbExists = fm.FileExists(dbFilename);

            // The database must be open before either branch below runs, because both send SQL
            // through the same db instance.
            db.OpenDatabase(dbFilename);

            // An existing file is assumed to already contain tblSystem with a version row, which
            // CheckDatabaseVersion reads. A missing file gets the full schema and the version row
            // from CreateDatabase.
            if (dbExists)
            {
                CheckDatabaseVersion(db);
            }
            else
            {
                CreateDatabase(db);
            }
        }

        /// <summary>
        /// Upgrades an existing database one version at a time. Each step tests the current
        /// dbVersion and then sets it to the next version, so later steps in the same call also
        /// run. For example, a stored 24 runs the 24, 25 and 26 steps in order and ends at 27. A
        /// stored 26 runs only the last step. A value below 24, or already at 27, matches no
        /// branch, and the method returns without changing anything.
        /// </summary>
        private static void CheckDatabaseVersion(IDataManager db)
        {
            // Reads the DatabaseVersion column of tblSystem as an integer. CreateDatabase inserts
            // exactly one row there, so this query expects that single row.
            int dbVersion =
                db.ExecuteValue("select DatabaseVersion from tblSystem");

            // Upgrade from 24: the school settings table gains the EnableTimetable column. This is
            // the same column that TableSchool lists last for new databases.
            if (dbVersion == 24)
            {
                // Adding the column leaves it empty in every existing school row, which is why the
                // next statement fills it.
                db.Execute("alter table tblSchool add EnableTimetable integer");
                // Sets timetables on for every school that already exists, so upgraded databases
                // behave as if the feature were enabled.
                db.Execute("update tblSchool set EnableTimetable = 1");
                dbVersion = 25; // Also do next update now
            }

            // Upgrade from 25: tblBehaviour is rebuilt by renaming the old table, creating the new
            // one from TableBehaviour, copying the rows across and dropping the old copy. This
            // sequence is used because the new definition differs from the old one in one column.
            if (dbVersion == 25)
            {
                // The rename must happen first so that TableBehaviour can create a table under the
                // original name without a name clash.
                db.Execute("alter table tblBehaviour rename to tmpBehaviour");
                // Builds the new table from the same definition CreateDatabase uses, so upgraded
                // and fresh databases end up with identical layouts.
                db.Execute(TableBehaviour());

                // The insert gives no column list, so values land by position in the nine columns
                // of the new table. The old StudentID therefore fills the new ForStudents column,
                // and the other eight columns line up by name. Any change to the order or number
                // of columns in TableBehaviour changes what this copy does for databases that are
                // upgraded from 25.
                db.Execute("insert into tblBehaviour select ID,StudentID,Comment,IconName,IsNegative,IsDeleted,CreatorID,CreatedOn,InSync from tmpBehaviour");
                // Drops the renamed copy only after the insert, so the old rows exist until they
                // have been copied.
                db.Execute("drop table tmpBehaviour");
                // Moving to 26 lets the next branch run in this same call.
                dbVersion = 26;
            }

            // Upgrade from 26: adds the five page display tables. Their definitions are the same
            // builder methods CreateDatabase calls, so their layout matches a fresh database.
            if (dbVersion == 26)
            {
                // Handle page display scheme
                db.Execute(TablePage());
                // The five page tables have no declared links to each other, so the order of these
                // creates is not required by the schema.
                db.Execute(TablePageElement());
                db.Execute(TablePageFonts());
                db.Execute(TablePageColors());
                db.Execute(TablePageValues());

                // This is the only place in the upgrade path that writes the version back. A
                // database upgraded from 24 or 25 keeps its old stored number until this statement
                // runs. The update has no where clause, so it changes every row in tblSystem.
                db.Execute($"update tblSystem set DatabaseVersion = {_dbSchemaVersion}");
            }
        }

        /// <summary>
        /// Builds the whole schema for a newly created file, one statement per table, then inserts
        /// the single tblSystem row that records the version. None of the definitions declare
        /// foreign keys, so the order of the creates matters only in that tblSystem must exist
        /// before the final insert.
        /// </summary>
        private static void CreateDatabase(IDataManager db)
        {
            //
            //  Create all the tables, then update the
            //  database version indicator
            //
            db.Execute(TableSystem());
            // The school, student and file transfer tables use the same builders the upgrade steps
            // rely on. That is why TableSchool already includes the EnableTimetable column added
            // by the version 24 step.
            db.Execute(TableSchool());
            db.Execute(TableStudent());
            db.Execute(TableFileTransferQueue());
            // The page display tables are also created by the version 26 upgrade step. Editing
            // these builders therefore changes both paths, but it does not alter databases that
            // are already at 27.
            db.Execute(TablePage());
            db.Execute(TablePageElement());
            db.Execute(TablePageFonts());
            db.Execute(TablePageColors());
            db.Execute(TablePageValues());

            // Staff and address tables. Rows in tblStaff and tblStudent point at tblAddress
            // through their integer AddressID column.
            db.Execute(TableStaff());
            db.Execute(TableAddress());

            // Calendar and coursework tables. Appointment rows refer to calendar types through a
            // text CalendarTypeID, which matches the text ID of tblCalendarType.
            db.Execute(TableAppointment());
            db.Execute(TableHomework());
            db.Execute(TableAssignment());
            db.Execute(TableCalendarType());
            db.Execute(TableClass());
            db.Execute(TableUser());
            db.Execute(TableTimetable());

            // The info and help lists share one column layout. Their GroupID values point at the
            // group tables created further down by TableInfoHelpGroup.
            db.Execute(TableInfoList());
            db.Execute(TableHelpList());

            // Term dates are kept separately from the school settings row.
            db.Execute(TableTerms());

            // Messaging tables: announcements, notes and the teacher notebook.
            db.Execute(TableAnnouncement());
            db.Execute(TableNote());
            db.Execute(TableNotebook());

            //
            //  Daily content
            //
            db.Execute(TableDailySection());
            // Item rows point to their section through DailySectionID.
            db.Execute(TableDailyItem());

            //
            //  Tables needed for V2>V3 migration and beyond
            //
            db.Execute(TableGuardian());
            // Behaviour is built from the same definition that the version 25 upgrade recreates,
            // so a fresh database and an upgraded one share the same column order.
            db.Execute(TableBehaviour());

            // One builder produces two tables with the same layout: passing "Info" yields
            // tblInfoGroup and passing "Help" yields tblHelpGroup.
            db.Execute(TableInfoHelpGroup("Info"));
            db.Execute(TableInfoHelpGroup("Help"));

            // The per-student load tables have the same shape for homework and assignments, each
            // keyed by a text ID.
            db.Execute(TableHomeworkLoad());
            db.Execute(TableAssignmentLoad());

            // The status tables record per-student progress and point to homework or assignment
            // rows through a text ID column.
            db.Execute(TableHomeworkStatus());
            db.Execute(TableAssignmentStatus());

            // Link table between students and classes; a student with several classes has several
            // rows.
            db.Execute(TableStudentClasses());

            // Lesson plans and per-student notes, both keyed by text IDs.
            db.Execute(TableLessonPlan());
            db.Execute(TableStudentNotes());

            // Roll marking tables: one attendance header per class and date, plus one attendee row
            // per student, linked by RollAttendanceID.
            db.Execute(TableRollAttendance());
            db.Execute(TableRollAttendee());

            // Behaviour icon and comment lists.
            db.Execute(TableBehaviourIcon());
            db.Execute(TableBehaviourComments());

            // The version is inserted last, after every table has been created, so the single
            // tblSystem row only appears once the whole schema is in place. This is the row that
            // CheckDatabaseVersion reads on later opens.
            string dml =
                $"insert into tblSystem (DatabaseVersion) values ({_dbSchemaVersion})";

            // Creates the one row that the version 26 upgrade step updates in place.
            db.Execute(dml);
        }

        /// <summary>
        /// Returns the create statement for tblSystem, whose only column holds the schema version
        /// number read by CheckDatabaseVersion.
        /// </summary>
        private static string TableSystem()
        {
            //
            //  General table that reflects platform wide settings (settings that apply to all schools, users)
            //

            var buffer = new System.Text.StringBuilder(100);
            // The StringBuilder capacity is only a starting size; the buffer grows if the text is
            // longer.
            buffer.AppendLine("create table tblSystem (");
            buffer.AppendLine(" DatabaseVersion integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for the school settings table. Flags are stored as integer
        /// columns and labels, paths and links as text. Column names are written by hand, so each
        /// line except the last must end with a comma for the statement to parse.
        /// </summary>
        private static string TableSchool()
        {
            //
            //  Table that holds school related settings
            //

            var buffer = new System.Text.StringBuilder(2500);
            // The primary key is an integer; every other column accepts empty values because none
            // is declared not null.
            buffer.AppendLine("create table tblSchool (");
            buffer.AppendLine(" ID                      integer primary key,");
            buffer.AppendLine(" Name                    text,");
            buffer.AppendLine(" PhoneNo                 text,");
            buffer.AppendLine(" ImagePath               text,");
            buffer.AppendLine(" InfoPath                text,");
            buffer.AppendLine(" HelpPath                text,");
            buffer.AppendLine(" CoverPath               text,");
            buffer.AppendLine(" ContractTemplatesPath   text,");
            buffer.AppendLine(" ContractsPath           text,");
            buffer.AppendLine(" DailyItemsPath          text,");
            buffer.AppendLine(" SchoolLogo              text,");
            buffer.AppendLine(" MiniLogo                text,");
            buffer.AppendLine(" SchoolPhoto             text,");
            buffer.AppendLine(" DiaryTerminology        text,");
            buffer.AppendLine(" AgreementTerminology    text,");
            buffer.AppendLine(" NotesTerminology        text,");
            buffer.AppendLine(" HasHomeworkSignOff      integer,");
            buffer.AppendLine(" EnableNoteSending       integer,");
            buffer.AppendLine(" EnableAgreements        integer,");
            buffer.AppendLine(" EnablePersonalImages    integer,");
            buffer.AppendLine(" Tab1Terminology         text,");
            buffer.AppendLine(" Tab2Terminology         text,");
            buffer.AppendLine(" Tab3Terminology         text,");
            buffer.AppendLine(" Tab4Terminology         text,");
            buffer.AppendLine(" MeritTerminology        text,");
            buffer.AppendLine(" DemeritTerminology      text,");
            buffer.AppendLine(" AwardsTerminology       text,");
            buffer.AppendLine(" DisableParentMessage    text,");
            buffer.AppendLine(" StudentPhotosPath       text,");
            buffer.AppendLine(" EnableRollMarking       integer,");
            buffer.AppendLine(" EnableBehaviour         integer,");
            buffer.AppendLine(" EnableBehaviourPhoto    integer,");
            buffer.AppendLine(" BehaviourPath           text,");
            buffer.AppendLine(" ShowWeekNumbers         integer,");
            buffer.AppendLine(" AllowParentOnly         integer,");
            buffer.AppendLine(" AllowTeacherMessages    integer,");
            buffer.AppendLine(" AllowContactInfoEdit    integer,");
            buffer.AppendLine(" UseActiveDirectory      integer,");
            buffer.AppendLine(" RecessTerminology       text,");
            buffer.AppendLine(" LunchTerminology        text,");
            buffer.AppendLine(" ShowStudentAddress      integer,");
            buffer.AppendLine(" TimetableTerminology    text,");
            buffer.AppendLine(" InfoTerminology         text,");
            buffer.AppendLine(" HelpTerminology         text,");
            buffer.AppendLine(" SettingsTerminology     text,");
            buffer.AppendLine(" StudentsTerminology     text,");
            buffer.AppendLine(" AppointmentTerminology  text,");
            buffer.AppendLine(" HomeworkTerminology     text,");
            buffer.AppendLine(" AssignmentTerminology   text,");
            buffer.AppendLine(" JournalTerminology      text,");
            buffer.AppendLine(" LessonPlanTerminology   text,");
            buffer.AppendLine(" NoteTerminology         text,");
            buffer.AppendLine(" ContractTerminology     text,");
            buffer.AppendLine(" iCalConnected           integer,");
            buffer.AppendLine(" BlueButtonCaption       text,");
            buffer.AppendLine(" BlueButtonLink          text,");
            buffer.AppendLine(" BrownButtonCaption      text,");
            buffer.AppendLine(" BrownButtonLink         text,");
            buffer.AppendLine(" PinkButtonCaption       text,");
            buffer.AppendLine(" PinkButtonLink          text,");
            buffer.AppendLine(" IsTrialSchool           integer,");                   // No longer used
            buffer.AppendLine(" HasLearningCurveContent integer,");
            buffer.AppendLine(" HasCertificationContent integer,");
            buffer.AppendLine(" DefaultDiaryTab         integer,");
            buffer.AppendLine(" Week1Terminology        text,");
            buffer.AppendLine(" Week1Title              text,");
            buffer.AppendLine(" Week1From               text,");
            buffer.AppendLine(" Week1To                 text,");
            buffer.AppendLine(" Week2Terminology        text,");
            buffer.AppendLine(" Week2Title              text,");
            buffer.AppendLine(" Week2From               text,");
            buffer.AppendLine(" Week2To                 text,");
            // Last column, so no trailing comma. The version 24 upgrade adds this same column to
            // older databases and sets it to 1.
            buffer.AppendLine(" EnableTimetable         integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for the student table. The timetable ID is kept as text,
        /// and the address is referenced through the integer AddressID rather than stored inline.
        /// </summary>
        private static string TableStudent()
        {
            //
            //  Table that holds student data
            //

            var buffer = new System.Text.StringBuilder(750);
            buffer.AppendLine("create table tblStudent (");
            buffer.AppendLine(" ID                    integer primary key,");
            buffer.AppendLine(" TimeTableID           text,");
            buffer.AppendLine(" LastName              text,");
            buffer.AppendLine(" FirstName             text,");
            buffer.AppendLine(" PreferredName         text,");
            buffer.AppendLine(" DOB                   text,");
            buffer.AppendLine(" MobilePhone           text,");
            buffer.AppendLine(" YearGroup             text,");
            buffer.AppendLine(" YearLevel             text,");
            buffer.AppendLine(" House                 text,");
            buffer.AppendLine(" HouseColor            integer,");
            buffer.AppendLine(" TutorGroup            text,");
            buffer.AppendLine(" TutorGroupCoordinator text,");
            buffer.AppendLine(" CoverImage            text,");
            // Points at a tblAddress row; no foreign key is declared, so the schema does not check
            // that the row exists.
            buffer.AppendLine(" AddressID             integer,");
            buffer.AppendLine(" HomePhone             text,");
            buffer.AppendLine(" eMailAddress          text,");
            buffer.AppendLine(" BloodType             text,");
            buffer.AppendLine(" Allergies             text,");
            buffer.AppendLine(" GeneralInfo           text,");
            buffer.AppendLine(" workloadThreshold1    integer,");
            buffer.AppendLine(" workloadThreshold2    integer,");
            // Final column, written without a trailing comma before the closing parenthesis.
            buffer.AppendLine(" contactWarning        integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for the queue of pending file transfers. Each row pairs a
        /// server filename with a local filename and carries integer fields for direction, affects
        /// and the number of attempts.
        /// </summary>
        private static string TableFileTransferQueue()
        {
            //
            //  Records indicate that a file is pending download or upload
            //

            var buffer = new System.Text.StringBuilder(200);
            buffer.AppendLine("create table tblFileTransferQueue (");
            buffer.AppendLine(" ID               integer primary key,");
            buffer.AppendLine(" ServerFilename   text,");
            // The unique constraint means a second queue row with the same LocalFilename is
            // rejected by the database, so a local file can appear at most once in the queue.
            buffer.AppendLine(" LocalFilename    text unique,");
            buffer.AppendLine(" Direction        integer,");
            buffer.AppendLine(" Affects          integer,");
            buffer.AppendLine(" TransferAttempts integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        #region Page Display Theme

        /// <summary>
        /// Returns the create statement for page definitions. Unlike most tables here, ID is a
        /// plain integer with no primary key, so the database does not enforce unique page IDs.
        /// </summary>
        private static string TablePage()
        {
            //
            //  Define a page structure
            //

            var buffer = new System.Text.StringBuilder(200);
            buffer.AppendLine("create table tblPage (");
            // Columns in the page tables carry no leading space, unlike the other builders; the
            // whitespace makes no difference to the SQL.
            buffer.AppendLine("ID           integer,");
            buffer.AppendLine("Description  text,");
            buffer.AppendLine("PageNo       integer,");
            buffer.AppendLine("DoublePageNo integer,");
            buffer.AppendLine("DiaryPageNo  integer,");
            buffer.AppendLine("SectionNo    integer,");
            // PixelsPerMM is numeric so it can hold non-integer ratios, while PageWidth and Margin
            // are integers.
            buffer.AppendLine("PixelsPerMM  numeric,");
            buffer.AppendLine("PageWidth    integer,");
            buffer.AppendLine("Margin       integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for page elements. Each element points at its page through
        /// PageID, and sizes and spacing are numeric so fractional values fit. There is no primary
        /// key here either.
        /// </summary>
        private static string TablePageElement()
        {
            //
            //  Define elements that go on a page
            //

            var buffer = new System.Text.StringBuilder(400);
            // No column is not null, so an element row can leave any layout field empty.
            buffer.AppendLine("create table tblPageElement (");
            buffer.AppendLine("ID           integer,");
            buffer.AppendLine("PageID       integer,");
            buffer.AppendLine("Level        integer,");
            buffer.AppendLine("Content      text,");
            buffer.AppendLine("Size         numeric,");
            buffer.AppendLine("Color        text,");
            buffer.AppendLine("FillColor    text,");
            buffer.AppendLine("TextStyle    text,");
            buffer.AppendLine("Alignment    integer,");
            buffer.AppendLine("Position     text,");
            buffer.AppendLine("Width        numeric,");
            buffer.AppendLine("PromptWidth  numeric,");
            buffer.AppendLine("NewTop       integer,");
            buffer.AppendLine("Spacing      numeric,");
            buffer.AppendLine("LineCount    integer,");
            buffer.AppendLine("Padding      numeric,");
            buffer.AppendLine("ElementType  integer,");
            buffer.AppendLine("ControlType  integer,");
            buffer.AppendLine("Field        text,");
            buffer.AppendLine("Stretch      integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for page fonts, which are looked up by a text Key; ID is
        /// not a primary key.
        /// </summary>
        private static string TablePageFonts()
        {
            //
            //  Lists fonts available to the page (pulled from zip/db)
            //

            var buffer = new System.Text.StringBuilder(150);
            buffer.AppendLine("create table tblPageFonts (");
            buffer.AppendLine("ID        integer,");
            buffer.AppendLine("Key       text,");
            buffer.AppendLine("FontName  text,");
            buffer.AppendLine("FontSize  numeric,");
            buffer.AppendLine("FontStyle integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for page colors, mapping a text Key to a HexValue text.
        /// </summary>
        private static string TablePageColors()
        {
            //
            //  Define page color sets
            //

            var buffer = new System.Text.StringBuilder(100);
            buffer.AppendLine("create table tblPageColors (");
            buffer.AppendLine("ID       integer,");
            buffer.AppendLine("Key      text,");
            buffer.AppendLine("HexValue text");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for the values entered into page elements. Rows point at an
        /// element through ElementID and hold up to three text values, plus an InSync flag.
        /// </summary>
        private static string TablePageValues()
        {
            //
            //  Holds the values typed user into the page
            //

            var buffer = new System.Text.StringBuilder(100);
            buffer.AppendLine("create table tblPageValues (");
            buffer.AppendLine("ID         integer,");
            buffer.AppendLine("ElementID  integer,");
            buffer.AppendLine("DataValue  text,");
            buffer.AppendLine("DataValue2 text,");
            buffer.AppendLine("DataValue3 text,");
            buffer.AppendLine("InSync     integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        #endregion
        /// <summary>
        /// Returns the create statement for staff. It combines personal details with the timetable
        /// layout settings (days, periods, breaks, period offset and start day) kept per staff
        /// member.
        /// </summary>
        private static string TableStaff()
        {
            //
            //  Table that holds staff data
            //

            var buffer = new System.Text.StringBuilder();
            buffer.AppendLine("create table tblStaff (");
            buffer.AppendLine(" ID    integer primary key,");
            buffer.AppendLine(" Title                text,");
            buffer.AppendLine(" FirstName            text,");
            buffer.AppendLine(" LastName             text,");
            // Append adds no line break, so the next AppendLine(" ,") puts the comma on the same
            // line. The result is "PreferredName text ,", which parses like any other column line.
            buffer.Append(" PreferredName        text");
            buffer.AppendLine(" ,");
            buffer.AppendLine(" CoverImage           text,");
            buffer.AppendLine(" DOB                  text,");
            buffer.AppendLine(" BloodType            text,");
            buffer.AppendLine(" Allergies            text,");
            buffer.AppendLine(" GeneralInfo          text,");
            buffer.AppendLine(" eMailAddress         text,");
            buffer.AppendLine(" HomePhone            text,");
            buffer.AppendLine(" MobilePhone          text,");
            buffer.AppendLine(" AddressID            integer,");
            buffer.AppendLine(" DaysInTimeTable      integer,");
            buffer.AppendLine(" PeriodsPerDay        integer,");
            buffer.AppendLine(" HasMorningRecess     integer,");
            buffer.AppendLine(" HasLunch             integer,");
            buffer.AppendLine(" HasAfternoonRecess   integer,");
            buffer.AppendLine(" PeriodNoOffset       integer,");
            buffer.AppendLine(" ShowPeriodZero       integer,");
            buffer.AppendLine(" TimetableStartingDay integer,");
            buffer.AppendLine(" TimetablePDF         text,");
            buffer.AppendLine(" InSync               integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for app users, mapping an integer ID to an integer
        /// UserType.
        /// </summary>
        private static string TableUser()
        {
            //
            //  Table that holds app user data (map ID to person)
            //

            var buffer = new System.Text.StringBuilder(100);
            buffer.AppendLine("create table tblUser (");
            buffer.AppendLine(" ID       integer primary key,");
            buffer.AppendLine(" UserType integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for addresses shared by students and staff through their
        /// AddressID columns; InSync is stored with each address.
        /// </summary>
        private static string TableAddress()
        {
            //
            //  Holds address data
            //

            var buffer = new System.Text.StringBuilder(300);
            buffer.AppendLine("create table tblAddress (");
            buffer.AppendLine(" ID        integer primary key,");
            buffer.AppendLine(" Address1  text,");
            buffer.AppendLine(" Address2  text,");
            buffer.AppendLine(" Location  text,");
            buffer.AppendLine(" Postcode  text,");
            buffer.AppendLine(" State     text,");
            buffer.AppendLine(" Country   text,");
            buffer.AppendLine(" InSync    integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for a group table whose name is built from the table
        /// argument, so "Info" gives tblInfoGroup. The argument is placed into the SQL text
        /// unchanged, and CreateDatabase passes only the two fixed words.
        /// </summary>
        private static string TableInfoHelpGroup(string table)
        {
            var buffer = new System.Text.StringBuilder(120);
            // AppendFormat does not end the line, so the AppendLine call that follows starts the
            // column list on a new line.
            buffer.AppendFormat("create table tbl{0}Group (", table);
            buffer.AppendLine();
            buffer.AppendLine("ID         integer primary key,");
            buffer.AppendLine("GroupName  text,");
            buffer.AppendLine("IsTopGroup integer,");
            // The last column and the closing parenthesis share one line. Sequence is numeric so
            // groups can be ordered with fractional values.
            buffer.AppendLine("Sequence   numeric)");

            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for info list entries, ordered by Sequence and linked to
        /// tblInfoGroup through GroupID.
        /// </summary>
        private static string TableInfoList()
        {
            //
            //  Holds School data
            //

            var buffer = new System.Text.StringBuilder(180);
            buffer.AppendLine("create table tblInfoList (");
            buffer.AppendLine(" ID          integer primary key,");
            buffer.AppendLine(" ContentType integer,");
            buffer.AppendLine(" Caption     text,");
            buffer.AppendLine(" URL         text,");
            buffer.AppendLine(" Sequence    numeric,");
            buffer.AppendLine(" GroupID     integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Same layout as tblInfoList but for help entries, linked to tblHelpGroup through GroupID.
        /// Keeping the two builders identical keeps the two lists interchangeable in shape.
        /// </summary>
        private static string TableHelpList()
        {
            //
            //  Holds School data
            //

            var buffer = new System.Text.StringBuilder(180);
            buffer.AppendLine("create table tblHelpList (");
            buffer.AppendLine(" ID          integer primary key,");
            buffer.AppendLine(" ContentType integer,");
            buffer.AppendLine(" Caption     text,");
            buffer.AppendLine(" URL         text,");
            buffer.AppendLine(" Sequence    numeric,");
            buffer.AppendLine(" GroupID     integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for guardians. The text primary key means callers must
        /// supply the ID, and each guardian points at a single student through the integer
        /// StudentID.
        /// </summary>
        private static string TableGuardian()
        {
            //
            //  Table that holds guardian data
            //

            var buffer = new System.Text.StringBuilder(540);
            buffer.AppendLine("create table tblGuardian (");
            buffer.AppendLine(" ID                 text primary key,");
            buffer.AppendLine(" StudentID          integer,");
            buffer.AppendLine(" Title              text,");
            buffer.AppendLine(" FirstName          text,");
            buffer.AppendLine(" LastName           text,");
            buffer.AppendLine(" PreferredName      text,");
            buffer.AppendLine(" PIN                text,");
            buffer.AppendLine(" eMailAddress       text,");
            buffer.AppendLine(" PhoneNumber        text,");
            buffer.AppendLine(" IsEmergencyContact integer,");
            buffer.AppendLine(" UserKey            text,");
            buffer.AppendLine(" Password           text,");
            buffer.AppendLine(" InSync             integer,");
            buffer.AppendLine(" CreatorID          integer,");
            buffer.AppendLine(" CreatedOn          text,");
            buffer.AppendLine(" IsDeleted          integer,");
            buffer.AppendLine(" GuardianType       text");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for the many-to-many link between students and classes;
        /// each row pairs one StudentID with one ClassID.
        /// </summary>
        private static string TableStudentClasses()
        {
            //
            // Add StudentClasses after V2 has been ported
            //

            var buffer = new System.Text.StringBuilder(120);
            buffer.AppendLine("create table tblStudentClasses (");
            buffer.AppendLine(" ID         integer primary key,");
            buffer.AppendLine(" StudentID  integer,");
            buffer.AppendLine(" ClassID    integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        private static string TableJournal()
        {
            //
            //  Kept for V2 comparison
            //

            var buffer = new System.Text.StringBuilder(180);
            buffer.AppendLine("create table tblJournal (");
            buffer.AppendLine(" ID         text primary key,");
            buffer.AppendLine(" ForDate    text,");
            buffer.AppendLine(" Entry      text,");
            buffer.AppendLine(" CreatedOn  text,");
            buffer.AppendLine(" InSync     integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        private static string TableDoodle()
        {
            //
            //  Kept for V2 comparison
            //

            var buffer = new System.Text.StringBuilder(180);
            buffer.AppendLine("create table tblDoodle (");
            buffer.AppendLine(" ID         text primary key,");
            buffer.AppendLine(" ForDate    text,");
            buffer.AppendLine(" CreatedOn  text,");
            buffer.AppendLine(" IsDeleted  integer,");
            buffer.AppendLine(" InSync     integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        private static string TableContract()
        {
            //
            // Kept for V2 comparison
            //

            var buffer = new System.Text.StringBuilder(240);
            buffer.AppendLine("create table tblContract (");
            buffer.AppendLine(" ID             integer primary key,");
            buffer.AppendLine(" Title          text,");
            buffer.AppendLine(" WhoToSign      integer,");
            buffer.AppendLine(" TemplateFile   text,");
            buffer.AppendLine(" GuardianID     integer,");
            buffer.AppendLine(" InSync         integer,");
            buffer.AppendLine(" Signed         text");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for appointments, with a text primary key. ForDate is text
        /// and ForTime and Duration are integers, and ForStudents holds its list of students in a
        /// single text column.
        /// </summary>
        private static string TableAppointment()
        {
            //
            //  Holds one-time or recurring appointments
            //

            var buffer = new System.Text.StringBuilder(550);
            buffer.AppendLine("create table tblAppointment (");
            buffer.AppendLine(" ID              text primary key,");
            buffer.AppendLine(" CalendarTypeID  text,");
            buffer.AppendLine(" ForDate         text,");
            buffer.AppendLine(" IsAllDay        integer,");
            buffer.AppendLine(" ForTime         integer,");
            buffer.AppendLine(" Duration        integer,");
            buffer.AppendLine(" Title           text,");
            buffer.AppendLine(" Body            text,");
            buffer.AppendLine(" Reminder1       integer,");
            buffer.AppendLine(" Reminder2       integer,");
            buffer.AppendLine(" InSync          integer,");
            buffer.AppendLine(" ForStudents     text,");
            buffer.AppendLine(" ClassID         integer,");
            buffer.AppendLine(" CreatorID       integer,");
            buffer.AppendLine(" CreatedOn       text,");
            buffer.AppendLine(" IsDeleted       integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for calendar types. The text ID matches the text
        /// CalendarTypeID stored on appointments, and DisplayColor is kept as an integer.
        /// </summary>
        private static string TableCalendarType()
        {
            //
            //  Holds types of calendars
            //

            var buffer = new System.Text.StringBuilder(270);
            buffer.AppendLine("create table tblCalendarType (");
            buffer.AppendLine(" ID            text primary key,");
            buffer.AppendLine(" Description   text,");
            buffer.AppendLine(" DisplayColor  integer,");
            buffer.AppendLine(" InSync        integer,");
            buffer.AppendLine(" CreatorID     integer,");
            buffer.AppendLine(" CreatedOn     text,");
            buffer.AppendLine(" IsSelected    integer,");
            buffer.AppendLine(" IsDeleted     integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for classes. Its integer ID is the ClassID referenced by
        /// homework, assignments, timetable entries and roll marking.
        /// </summary>
        private static string TableClass()
        {
            //
            //  Holds class (teacher group) info.
            //

            var buffer = new System.Text.StringBuilder(150);
            buffer.AppendLine("create table tblClass (");
            buffer.AppendLine(" ID          integer primary key,");
            buffer.AppendLine(" ClassCode   text,");
            buffer.AppendLine(" ClassName   text,");
            buffer.AppendLine(" IsDeleted   integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for timetable entries, named tblTimeTable with a capital T.
        /// Each row gives the day, period, start time, room, subject and teacher for a ClassID.
        /// </summary>
        private static string TableTimetable()
        {
            //
            //  Table that holds people or class timetable info.
            //

            var buffer = new System.Text.StringBuilder(270);
            buffer.AppendLine("create table tblTimeTable (");
            buffer.AppendLine(" ID          integer primary key,");
            buffer.AppendLine(" DayNo       integer,");
            // PeriodNo is declared real rather than integer, so non-whole period numbers can be
            // stored.
            buffer.AppendLine(" PeriodNo    real,");
            buffer.AppendLine(" StartTime   integer,");
            buffer.AppendLine(" RoomName    text,");
            buffer.AppendLine(" Subject     text,");
            buffer.AppendLine(" TeacherName text,");
            buffer.AppendLine(" ClassID     integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for homework. The text ID is what HomeworkID in
        /// tblHomeworkStatus refers to, and the approval columns record when and by whom the
        /// homework was approved.
        /// </summary>
        private static string TableHomework()
        {
            //
            //  Table that holds homeworks
            //

            var buffer = new System.Text.StringBuilder(480);
            buffer.AppendLine("create table tblHomework (");
            buffer.AppendLine(" ID               text primary key,");
            buffer.AppendLine(" ClassID          integer,");
            buffer.AppendLine(" Task             text,");
            buffer.AppendLine(" FullDescription  text,");
            buffer.AppendLine(" Resources        text,");
            buffer.AppendLine(" Due              text,");
            buffer.AppendLine(" Started          text,");
            buffer.AppendLine(" Completed        text,");
            buffer.AppendLine(" ApprovedOn       text,");
            buffer.AppendLine(" ApprovedBy       integer,");
            buffer.AppendLine(" ForStudents      text,");
            buffer.AppendLine(" CreatorID        integer,");
            buffer.AppendLine(" CreatedOn        text,");
            buffer.AppendLine(" IsDeleted        integer,");
            buffer.AppendLine(" InSync           integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for assignments. The layout matches homework except that it
        /// has no approval columns.
        /// </summary>
        private static string TableAssignment()
        {
            //
            //  Table that holds assignments
            //

            var buffer = new System.Text.StringBuilder(390);
            buffer.AppendLine("create table tblAssignment (");
            buffer.AppendLine(" ID               text primary key,");
            buffer.AppendLine(" ClassID          integer,");
            buffer.AppendLine(" Task             text,");
            buffer.AppendLine(" FullDescription  text,");
            buffer.AppendLine(" Resources        text,");
            buffer.AppendLine(" Due              text,");
            buffer.AppendLine(" Started          text,");
            buffer.AppendLine(" Completed        text,");
            buffer.AppendLine(" ForStudents      text,");
            buffer.AppendLine(" CreatorID        integer,");
            buffer.AppendLine(" CreatedOn        text,");
            buffer.AppendLine(" InSync           integer,");
            buffer.AppendLine(" IsDeleted        integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for term dates; each row gives a TermNo with text FromDate
        /// and ToDate values.
        /// </summary>
        private static string TableTerms()
        {
            //
            //  Table that holds term start/end dates
            //

            var buffer = new System.Text.StringBuilder(150);
            buffer.AppendLine("create table tblTerms (");
            buffer.AppendLine(" ID         integer primary key,");
            buffer.AppendLine(" TermNo     integer,");
            buffer.AppendLine(" FromDate   text,");
            buffer.AppendLine(" ToDate     text");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for announcements. IsParentOnly and ReadAt are stored per
        /// row, next to the usual sync and soft-delete flags.
        /// </summary>
        private static string TableAnnouncement()
        {
            //
            //  Announcements (to students)
            //

            var buffer = new System.Text.StringBuilder(300);
            buffer.AppendLine("create table tblAnnouncement (");
            buffer.AppendLine(" ID          integer primary key,");
            buffer.AppendLine(" Title       text,");
            buffer.AppendLine(" Body        text,");
            buffer.AppendLine(" ReadAt      text,");
            buffer.AppendLine(" InSync      integer,");
            buffer.AppendLine(" CreatedOn   text,");
            buffer.AppendLine(" CreatorID   integer,");
            buffer.AppendLine(" IsParentOnly integer,");
            buffer.AppendLine(" IsDeleted  integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for notes. Unlike most tables, the author is stored as a
        /// text CreatorKey, and a note can target a class, a list of students or a single
        /// StudentID.
        /// </summary>
        private static string TableNote()
        {
            //
            //  Notices (form students/staff to parents/students/staff)
            //

            var buffer = new System.Text.StringBuilder(390);
            buffer.AppendLine("create table tblNote (");
            buffer.AppendLine(" ID           text primary key,");
            buffer.AppendLine(" Title        text,");
            buffer.AppendLine(" Body         text,");
            buffer.AppendLine(" InSync       integer,");
            buffer.AppendLine(" CreatedOn    text,");
            buffer.AppendLine(" CreatorKey   text,");
            buffer.AppendLine(" ClassID      integer,");
            buffer.AppendLine(" ForStudents  text,");
            buffer.AppendLine(" ReadAt       text,");
            buffer.AppendLine(" StudentID    integer,");
            buffer.AppendLine(" IsParentOnly integer,");
            buffer.AppendLine(" IsDeleted    integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for notebook entries, with a text ID and a text Updated
        /// stamp.
        /// </summary>
        private static string TableNotebook()
        {
            //
            //  Personal teacher notebook
            //

            var buffer = new System.Text.StringBuilder(210);
            buffer.AppendLine("create table tblNotebook (");
            buffer.AppendLine(" ID          text primary key,");
            buffer.AppendLine(" Title       text,");
            buffer.AppendLine(" Body        text,");
            buffer.AppendLine(" Updated     text,");
            buffer.AppendLine(" InSync      integer,");
            buffer.AppendLine(" IsDeleted   integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for behaviour records. The version 25 upgrade also uses it
        /// and copies old rows in by position, so its nine columns in this order are relied on by
        /// that copy. ForStudents is the second column and receives the old StudentID values.
        /// </summary>
        private static string TableBehaviour()
        {
            //
            //  Student behaviours (merits)
            //

            var buffer = new System.Text.StringBuilder(360);
            buffer.AppendLine("create table tblBehaviour (");
            buffer.AppendLine(" ID           text primary key,");
            buffer.AppendLine(" ForStudents  text,");
            buffer.AppendLine(" Comment      text,");
            buffer.AppendLine(" IconName     text,");
            buffer.AppendLine(" IsNegative   integer,");
            buffer.AppendLine(" IsDeleted    integer,");
            buffer.AppendLine(" CreatorID    integer,");
            buffer.AppendLine(" CreatedOn    text,");
            buffer.AppendLine(" InSync       integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for the sections of daily content. Sections are ordered by
        /// Sequence, and the single-letter and H1 to H6 columns are all text.
        /// </summary>
        private static string TableDailySection()
        {
            //
            //  Holds sections of the "Daily" content
            //

            var buffer = new System.Text.StringBuilder(500);
            buffer.AppendLine("create table tblDailySection (");
            buffer.AppendLine(" ID             integer primary key,");
            buffer.AppendLine(" Description    text,");
            buffer.AppendLine(" ImageName      text,");
            buffer.AppendLine(" Sequence       integer,");
            buffer.AppendLine(" IsTrialContent integer,");
            buffer.AppendLine(" P              text,");
            buffer.AppendLine(" B              text,");
            buffer.AppendLine(" I              text,");
            buffer.AppendLine(" H1             text,");
            buffer.AppendLine(" H2             text,");
            buffer.AppendLine(" H3             text,");
            buffer.AppendLine(" H4             text,");
            buffer.AppendLine(" H5             text,");
            buffer.AppendLine(" H6             text,");
            buffer.AppendLine(" InSync         integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for daily items, each linked to a section through
        /// DailySectionID and limited by the text EffectiveFrom and EffectiveTo values.
        /// </summary>
        private static string TableDailyItem()
        {
            //
            //  Holds people within the "Daily" content
            //

            var buffer = new System.Text.StringBuilder(240);
            buffer.AppendLine("create table tblDailyItem (");
            buffer.AppendLine(" ID             integer primary key,");
            buffer.AppendLine(" DailySectionID integer,");
            buffer.AppendLine(" EffectiveFrom  text,");
            buffer.AppendLine(" EffectiveTo    text,");
            buffer.AppendLine(" ContentType    integer,");
            buffer.AppendLine(" Content        text,");
            buffer.AppendLine(" VideoLink      text,"); // V2 no longer used
            buffer.AppendLine(" SectionTitle   text,"); //  ^^
            buffer.AppendLine(" ActionTitle    text,"); //  ^^
            buffer.AppendLine(" InSync         integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for homework load rows. Each row ties one task to one
        /// StudentID and ClassID and has no sync or delete flags.
        /// </summary>
        private static string TableHomeworkLoad()
        {
            var buffer = new System.Text.StringBuilder(300);
            buffer.AppendLine("create table tblHomeworkLoad (");
            buffer.AppendLine(" ID               text primary key,");
            buffer.AppendLine(" ClassID          integer,");
            buffer.AppendLine(" StudentID        integer,");
            buffer.AppendLine(" Task             text,");
            buffer.AppendLine(" FullDescription  text,");
            buffer.AppendLine(" Due              text,");
            buffer.AppendLine(" Started          text,");
            buffer.AppendLine(" CreatorID        integer,");
            buffer.AppendLine(" CreatedOn        text");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Same shape as tblHomeworkLoad, used for assignments instead of homework.
        /// </summary>
        private static string TableAssignmentLoad()
        {
            var buffer = new System.Text.StringBuilder(300);
            buffer.AppendLine("create table tblAssignmentLoad (");
            buffer.AppendLine(" ID              text primary key,");
            buffer.AppendLine(" ClassID         integer,");
            buffer.AppendLine(" StudentID       integer,");
            buffer.AppendLine(" Task            text,");
            buffer.AppendLine(" FullDescription text,");
            buffer.AppendLine(" Due             text,");
            buffer.AppendLine(" Started         text,");
            buffer.AppendLine(" CreatorID       integer,");
            buffer.AppendLine(" CreatedOn       text");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for per-student homework progress. It has no primary key,
        /// so the database allows more than one row for the same HomeworkID and StudentID pair.
        /// </summary>
        private static string TableHomeworkStatus()
        {
            var buffer = new System.Text.StringBuilder(180);
            buffer.AppendLine("create table tblHomeworkStatus (");
            buffer.AppendLine(" HomeworkID text,");
            buffer.AppendLine(" StudentID  integer,");
            buffer.AppendLine(" Started    integer,");
            buffer.AppendLine(" Complete   integer,");
            buffer.AppendLine(" SignedOff  integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Matches tblHomeworkStatus except that it has no SignedOff column, and it links through
        /// AssignmentID.
        /// </summary>
        private static string TableAssignmentStatus()
        {
            var buffer = new System.Text.StringBuilder(150);
            buffer.AppendLine("create table tblAssignmentStatus (");
            buffer.AppendLine(" AssignmentID text,");
            buffer.AppendLine(" StudentID  integer,");
            buffer.AppendLine(" Started    integer,");
            buffer.AppendLine(" Complete   integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for a roll marking session. Every column is not null, so an
        /// insert that leaves out any value, InSync included, is rejected.
        /// </summary>
        private static string TableRollAttendance()
        {
            var buffer = new System.Text.StringBuilder(200);
            buffer.AppendLine("create table tblRollAttendance (");
            buffer.AppendLine(" ID       text    not null primary key,");
            buffer.AppendLine(" ClassID  integer not null,");
            buffer.AppendLine(" ForDate  text    not null,");
            buffer.AppendLine(" MarkedBy integer not null,");
            buffer.AppendLine(" InSync   integer not null");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for one student's entry in a roll. RollAttendanceID holds
        /// the text ID of its tblRollAttendance row, and all columns are not null.
        /// </summary>
        private static string TableRollAttendee()
        {
            var buffer = new System.Text.StringBuilder(200);
            buffer.AppendLine("create table tblRollAttendee (");
            buffer.AppendLine(" ID               text    not null primary key,");
            buffer.AppendLine(" RollAttendanceID text    not null,");
            buffer.AppendLine(" StudentID        integer not null,");
            buffer.AppendLine(" Status           integer not null,");
            buffer.AppendLine(" InSync           integer not null");
            buffer.AppendLine(")");
            return buffer.ToString();
        }
        /// <summary>
        /// Returns the create statement for the list of behaviour comments, which are ordered by
        /// OrderNo and can be switched off through IsDisabled without being deleted.
        /// </summary>
        private static string TableBehaviourComments()
        {
            //
            //  Student behaviours (merits)
            //

            var buffer = new System.Text.StringBuilder(240);
            buffer.AppendLine("create table tblBehaviourComments (");
            buffer.AppendLine(" ID           text primary key,");
            buffer.AppendLine(" Comment      text,");
            buffer.AppendLine(" IsDeleted    integer,");
            buffer.AppendLine(" OrderNo      integer,");
            buffer.AppendLine(" IsDisabled   integer,");
            buffer.AppendLine(" CreatorID    string,");
            buffer.AppendLine(" InSync       integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }
        /// <summary>
        /// Returns the create statement for the list of behaviour icons. It has the same ordering
        /// and disable flags as the comment list, plus IsNegative.
        /// </summary>
        private static string TableBehaviourIcon()
        {
            //
            //  Student behaviours (merits)
            //

            var buffer = new System.Text.StringBuilder(270);
            buffer.AppendLine("create table tblBehaviourIcon (");
            buffer.AppendLine(" ID           text primary key,");
            buffer.AppendLine(" IconName     text,");
            buffer.AppendLine(" IsNegative   integer,");
            buffer.AppendLine(" IsDeleted    integer,");
            buffer.AppendLine(" OrderNo      integer,");
            buffer.AppendLine(" IsDisabled   integer,");
            buffer.AppendLine(" CreatorID    string,");
            buffer.AppendLine(" InSync       integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for lesson plans, keyed by ForDate, StartTime and ClassID.
        /// The plan's homework title and text sit alongside a HomeworkGenerated flag.
        /// </summary>
        private static string TableLessonPlan()
        {
            //
            //  Lesson Plans
            //

            var buffer = new System.Text.StringBuilder(330);
            buffer.AppendLine("create table tblLessonPlan (");
            buffer.AppendLine(" ID            text primary key,");
            buffer.AppendLine(" ForDate       text,");
            buffer.AppendLine(" StartTime     integer,");
            buffer.AppendLine(" ClassID       integer,");
            buffer.AppendLine(" Plan          text,");
            buffer.AppendLine(" HomeworkTitle text,");
            buffer.AppendLine(" Homework      text,");
            buffer.AppendLine(" HomeworkGenerated integer,");
            buffer.AppendLine(" IsDeleted     integer,");
            buffer.AppendLine(" InSync        integer");
            buffer.AppendLine(")");
            return buffer.ToString();
        }

        /// <summary>
        /// Returns the create statement for dated notes on a single student, with the usual sync
        /// and soft-delete flags.
        /// </summary>
        private static string TableStudentNotes()
        {
            var buffer = new System.Text.StringBuilder(210);
            buffer.AppendLine("create table tblStudentNotes (");
            buffer.AppendLine(" ID         text primary key,");
            buffer.AppendLine(" StudentID  integer,");
            buffer.AppendLine(" ForDate    text,");
            buffer.AppendLine(" Note       text,");
            buffer.AppendLine(" IsDeleted  integer,");
            buffer.AppendLine(" InSync     integer");

            buffer.AppendLine(")");
            return buffer.ToString();
        }
    } // Schema
} // Namespace
