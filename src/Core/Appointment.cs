/*
 * Models one calendar appointment stored in tblAppointment. It loads an appointment by ID, saves
 * it by insert or update, applies rows from a JSON import, and turns pending rows into
 * dictionaries for upload. The CreatorID, ClassID and CalendarTypeID setters run database lookups,
 * so assigning them also fills the creator name, subject name and calendar type. SaveState records
 * the editable fields after a create, load or save; IsDirty compares against that record, and
 * IsComplete uses it so that an unchanged appointment is not reported as ready. Times are HHMM
 * integers with Duration in minutes, and static queries return appointments for a day, month or
 * range within the selected calendars.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Lanvoza.Core
{
    /// <summary>
    /// Queries go through the inherited dataManager, and Import uses the inherited sanitize
    /// helpers. IExportData lets AllDataForUpload return these objects in a generic upload list.
    /// </summary>
    public class Appointment : App4ImportObject, IExportData
    {
        /// <summary>
        /// Backing fields written only by property setters. CreatorID fills _creatorName and
        /// creatorUser, CalendarTypeID fills _calendarType, and ClassID fills _subjectName.
        /// </summary>
        private int _creatorID;
        private string _creatorName;
        private string _calendarTypeID;
        private CalendarType _calendarType;
        /// <summary>
        /// Built on the first read of FormatText and never rebuilt, so it keeps the date and time
        /// values from that moment.
        /// </summary>
        private DiaryTextFormat _diaryTextFormat;
        private User creatorUser;
        private int _classID;
        private string _subjectName;

        /// <summary>
        /// Chooses insert or update in SaveData. LoadNew sets it true. LoadData and a successful
        /// save set it false. Import sets it true only for action "A".
        /// </summary>
        public bool IsNew { get; set; }
        /// <summary>
        /// Read from the table and used by JSONRow to send a "D" action. SaveData never writes it
        /// back: an insert stores 0 and an update leaves the column alone.
        /// </summary>
        public bool IsDeleted { get; set; }

        public string ID { get; set; }
        public DateTime ForDate { get; set; }
        /// <summary>
        /// An HHMM integer, for example 930 for 9:30, because EndTime treats the hundreds as hours
        /// and the remainder as minutes.
        /// </summary>
        public int ForTime { get; set; }
        public bool IsAllDay { get; set; }
        /// <summary>
        /// Length in minutes. It is added to ForTime in EndTime and split into hours and minutes by
        /// FormatDuration.
        /// </summary>
        public int Duration { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// SaveData overwrites this with the requested state unless it is New. AllDataForUpload
        /// selects rows whose stored value is not 1.
        /// </summary>
        public SyncState InSync { get; set; }
        /// <summary>
        /// A comma-separated list of student IDs. ClassList and selectedFor split it to count the
        /// chosen students, and AppointmentRecipients parses it into IDs.
        /// </summary>
        public string ForStudents { get; set; }
        /// <summary>
        /// Every assignment, including those in LoadData, Import and Restore, loads the class and
        /// caches its name. A value of 0 or less clears the subject name to an empty string.
        /// </summary>
        public int ClassID { 
            get { return _classID; } 
            set 
            { 
                _classID = value; 
                if (_classID > 0)
                {
                    Class cls = new Class();
                    cls.LoadData(_classID);
                    _subjectName = cls.ClassName;
                }
                else
                {
                    _subjectName = "";
                }
            } 
        }
        public string SubjectName { get { return _subjectName; } }
        /// <summary>
        /// Counts the students enrolled in the class and compares that with the number of IDs in
        /// ForStudents. One ID shows that student's name, a match shows the all-students text, and
        /// anything else shows X of Y; for example, "4,9,12" in a class of 25 gives 3 of 25. With
        /// no class the result is empty. A single chosen student takes the first branch even when
        /// the class has only one member.
        /// </summary>
        public string ClassList
        {
            get
            {
                string res = "";
                if (ClassID > 0)
                {
                    string sql = string.Format("select count(*) from tblStudentClasses where ClassID = {0}", ClassID);
                    int count = dataManager.ExecuteValue(sql);
                    string[] studentList = ForStudents.Split(new char[] { ',' });
                    int chosen = studentList.Length;
                    if (chosen == 1)
                    {
                        int stuId = studentList[0].ToInt();
                        Student stu = new Student();
                        stu.LoadData(stuId);
                        res = stu.FullAndPreferredName;
                    }
                    else if (chosen == count)
                    {
                        res = string.Format(Localized.Item("SubjectAllStudents"), _subjectName);
                    }
                    else
                    {
                        res = string.Format(Localized.Item("SubjectXofYStudents"), _subjectName, chosen, count);
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Tells the sync code that changes to appointments affect calendar data.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.Calendar; }
        }

        /// <summary>
        /// Assigning the creator loads the User, then picks a display name by user type. Students
        /// get the localized "Me", teachers and admins get their staff name for students, and any
        /// other type gets "???".
        /// </summary>
        public int CreatorID
        {
            get { return _creatorID; }
            set
            {
                _creatorID = value;
                creatorUser = new User();
                creatorUser.LoadData(_creatorID);
                switch (creatorUser.UserType)
                {
                    case UserType.Student:
                        _creatorName = Localized.Item("Me");
                        break;
                    case UserType.Teacher:
                    case UserType.Admin:
                        Staff staff = new Staff();
                        staff.LoadData(_creatorID);
                        _creatorName = staff.NameForStudent;
                        break;
                    default:
                        _creatorName = "???";
                        break;
                }
            }
        }

        /// <summary>
        /// Each assignment creates and loads a new CalendarType for this ID. DisplayColor depends
        /// on that object, so the ID must be set before colours are read.
        /// </summary>
        public string CalendarTypeID
        {
            get { return _calendarTypeID; }
            set
            {
                _calendarTypeID = value;
                _calendarType = new CalendarType();
                _calendarType.LoadData(_calendarTypeID);
            }
        }
        public CalendarType CalendarType { get { return _calendarType; } }

        /// <summary>
        /// Lazily creates the formatter from ForDate, ForTime, Duration and IsAllDay. Later edits
        /// to those fields do not reach an existing instance.
        /// </summary>
        public DiaryTextFormat FormatText
        {
            get
            {
                if (_diaryTextFormat == null)
                {
                    _diaryTextFormat = new DiaryTextFormat();
                    _diaryTextFormat.ForDate = ForDate;
                    _diaryTextFormat.ForTime = ForTime;
                    _diaryTextFormat.Duration = Duration;
                    _diaryTextFormat.IsAllDay = IsAllDay;
                }
                return _diaryTextFormat;
            }
        }
        public string CreatorName { get { return _creatorName; } }

        /// <summary>
        /// CreatedDate uses a fixed day, short-month and four-digit-year pattern. CreatedTime uses
        /// the current culture's short time pattern "t".
        /// </summary>
        public string CreatedDate { get { return CreatedOn.ToString("dd MMM yyyy"); } }
        public string CreatedTime { get { return CreatedOn.ToString("t"); } }

        /// <summary>
        /// The setter does not store the end time. It recomputes Duration from ForTime, so ForTime
        /// must be set first. An end before the start gives a negative Duration: ForTime 1400 with
        /// end 1300 gives (13 - 14) * 60 + 0 = -60, which IsValid then rejects.
        /// </summary>
        public int EndTime
        {
            set
            {
                int hrsMins;
                int remMins;
                // Hours and minutes are subtracted apart. For example, ForTime 930 to 1010 gives
                // 60 - 20, so Duration becomes 40.
                hrsMins = (value / 100 - ForTime / 100) * 60;
                remMins = value % 100 - ForTime % 100;
                Duration = hrsMins + remMins;
            }
            get
            {
                // Adds Duration to ForTime in minutes and converts back to HHMM, e.g. 930 with
                // Duration 45 gives 570 + 45 = 615 minutes, which is 1015.
                int mins = (ForTime / 100) * 60 + ForTime % 100 + Duration;
                int res = (mins / 60) * 100 + mins % 60;
                // Wraps past midnight. ForTime 2330 with Duration 60 gives 1410 + 60 = 1470
                // minutes, which is 2430, then 30, meaning 0:30.
                if (res >= 2400)
                {
                    res = res % 2400;
                }
                return res;
            }
        }

        /// <summary>
        /// Reads the calendar type loaded by the CalendarTypeID setter, so that setter must have
        /// run on this instance.
        /// </summary>
        public int DisplayColor
        {
            get { return _calendarType.DisplayColor; }
        }

        /// <summary>
        /// Fills the localized "created by" template with the creator name, the normal date form
        /// and the 12-hour time of CreatedOn.
        /// </summary>
        public String Author
        {
            get
            {
                string firstLine = Localized.Item("AppointmentVC.CreatedBy");
                return string.Format(firstLine, CreatorName, DateExtensions.formatDateNormal(CreatedOn), DateExtensions.formatTime12h(CreatedOn));
            }
        }

        /// <summary>
        /// All-day appointments show the localized all-day text as their start, and DisplayEndTime
        /// returns an empty string for them.
        /// </summary>
        public string DisplayStartTime
        {
            get
            {
                string start;
                if (this.IsAllDay)
                {
                    start = Localized.Item("AllDay");
                }
                else
                {
                    start = DateExtensions.formatTime(ForTime, true);
                }
                return start;
            }
        }

        public string DisplayEndTime
        {
            get
            {
                string end;
                if (this.IsAllDay)
                {
                    end = "";
                }
                else
                {
                    end = DateExtensions.formatTime(EndTime, true);
                }
                return end;
            }
        }

        public string DisplayDate
        {
            get { return DateExtensions.formatDateNormal(ForDate); }
        }

        /// <summary>
        /// All-day appointments show the localized "Event" text instead of a length.
        /// </summary>
        public string DisplayDuration
        {
            get
            {
                string dur;

                if (this.IsAllDay)
                {
                    dur = Localized.Item("Event");
                }
                else
                {
                    dur = FormatDuration();
                }
                return dur;
            }
        }

        public string DisplayTimeAndDuration
        {
            get
            {
                string time;
                if (this.IsAllDay)
                {
                    time = Localized.Item("AllDay");
                }
                else
                {
                    time = string.Format("{0} ({1})", DateExtensions.formatTime(ForTime, true), FormatDuration());
                }
                return time;
            }
        }

        /// <summary>
        /// Under 60 minutes uses the minutes template. Otherwise the hours get a plural suffix from
        /// Pluralize, and the hours-only template is used when there are no spare minutes. For
        /// example, 90 gives 1 hour and 30 minutes, and 120 gives 2 hours. Zero or negative
        /// durations fall into the minutes branch.
        /// </summary>
        private string FormatDuration()
        {
            string res;
            if (Duration < 60)
            {
                res = string.Format(Localized.Item("format.mins"), Duration);
            }
            else
            {
                int hrs = Duration / 60;
                int mins = Duration % 60;
                string hrsPlural = hrs.Pluralize();
                if (mins == 0)
                {
                    res = string.Format(Localized.Item("format.hrs"), hrs, hrsPlural);
                }
                else
                {
                    res = string.Format(Localized.Item("format.hrsMins"), hrs, hrsPlural, mins);
                }
            }
            return res;
        }

        /// <summary>
        /// Only the appointment's creator, compared with the message board's current user, may edit
        /// it.
        /// </summary>
        public bool CanEdit { get { return CreatorID == MessageBoard.CurrentUser.UserID; } }

        /// <summary>
        /// Uses the same one, all or some count as ClassList, but with the "me and" templates.
        /// wrapName passes either a newline or a space as the first template argument. Without a
        /// class it returns the localized "Myself".
        /// </summary>
        public string selectedFor(bool wrapName = true)
        {
            int count, chosen;
            string res, sql;

            if (ClassID > 0)
            {
                sql = string.Format("select count(*) from tblStudentClasses where ClassID = {0}", ClassID);
                count = dataManager.ExecuteValue(sql);
                chosen = ForStudents.Split(new char[] { ',' }).Length;
                if (chosen == 1)
                {
                    Student stu = new Student();
                    stu.LoadData(int.Parse(ForStudents));
                    if (wrapName)
                    {
                        res = string.Format(Localized.Item("appt.MeAndStudent"), "\n", stu.FirstName, stu.LastName);
                    }
                    else
                    {
                        res = string.Format(Localized.Item("appt.MeAndStudent"), " ", stu.FirstName, stu.LastName);
                    }
                }
                else if (chosen == count)
                {
                    res = string.Format(Localized.Item("appt.MeAndSubject"), _subjectName);
                }
                else
                {
                    res = string.Format(Localized.Item("appt.MeAndSomeStudents"), chosen, count, _subjectName);
                }
            }
            else
            {
                res = Localized.Item("Myself");
            }
            return res;
        }

        /// <summary>
        /// Another way to set the class. It reads only the class name through a parameterized
        /// query, and it clears the subject name to null rather than "". If no row matches, the
        /// previous subject name is kept.
        /// </summary>
        private void setClassID(int value)
        {
            _classID = value;
            if (_classID > 0)
            {
                string sql = "select ClassName from tblClass where ID = ?";
                IDataStatement stmt = dataManager.CreateStatement(sql);
                if (stmt != null)
                {
                    stmt.AddParameterWithInt(_classID);
                    stmt.Open();
                    if (stmt.ReadRow())
                    {
                        _subjectName = stmt.ColumnString(0);
                    }
                    stmt.Close();
                }
            }
            else
            {
                _subjectName = null;
            }
        }

        /// <summary>
        /// Trims each comma-separated part and keeps only parts that parse as integers, then
        /// rebuilds the IN list from those numbers. It returns full names ordered by last name and
        /// then first name.
        /// </summary>
        private List<string> AppointmentRecipients()
        {
            List<string> studentIds = new List<string>();
            if (ForStudents != null)
            {
                foreach (string part in ForStudents.Split(new char[] { ',' }))
                {
                    int stuId;
                    if (int.TryParse(part.Trim(), out stuId))
                    {
                        studentIds.Add(stuId.ToString());
                    }
                }
            }
            string sql = string.Format("select FirstName || ' ' || LastName from tblStudent where ID in ({0}) ORDER BY LastName, FirstName", string.Join(",", studentIds));
            List<string> studentNames = new List<string>(30);
            IDataStatement stmt;
            stmt = dataManager.CreateStatement(sql);
            if (stmt != null)
            {
                while (stmt.ReadRow())
                {
                    studentNames.Add(stmt.ColumnString(0));
                }
                stmt.Close();
            }
            return studentNames;
        }

        /// <summary>
        /// Starts a new appointment on the message board's current date at the next whole hour,
        /// lasting 60 minutes, on the creator's own calendar. For example, at 14:20 ForTime becomes
        /// 1500. InSync New makes SaveData keep that state so JSONRow sends "A".
        /// </summary>
        public void LoadNew(int creatorID)
        {
            DateTime nowDateTime = DateTime.Now;
            DateTime dayDate = MessageBoard.CurrentDate;
            int nowHour = nowDateTime.Hour;
            // At 23:xx the hour wraps to 0, giving ForTime 0, while ForDate stays on the current
            // date.
            if (nowHour == 23)
            {
                nowHour = 0;
            }
            else
            {
                nowHour++;
            }
            this.IsNew = true;
            this.ID = Utils.NewID();
            this.ForDate = dayDate;
            this.IsAllDay = false;
            this.Duration = 60;
            this.ForTime = nowHour * 100;
            this.Title = null;
            this.Body = null;
            // These assignments go through setters, so they load the creator user and calendar
            // type from the database.
            this.CreatorID = creatorID;
            this.CreatedOn = nowDateTime;
            this.CalendarTypeID = string.Format("{0}-CP", creatorID);
            this.InSync = SyncState.New;
            this.ForStudents = null;
            this.ClassID = 0;
            // Records the defaults as the baseline, so IsComplete stays false until the user
            // changes something.
            this.SaveState();
        }

        /// <summary>
        /// The select lists 13 columns, and the ColumnX calls below read them by position 0 to 12.
        /// Any change to the column list must keep both in the same order. Assignments go through
        /// the setters, which run their lookups, and SaveState then records the loaded values as
        /// unchanged.
        /// </summary>
        public void LoadData(string forID)
        {
            IDataStatement stmt;
            StringBuilder sql = new StringBuilder(200);

            sql.Append("select");
            sql.Append(" IsDeleted,ForDate,IsAllDay,ForTime,Duration,Title,Body,");
            sql.Append(" CreatorID,CreatedOn,CalendarTypeID,InSync");
            sql.Append(",ForStudents,ClassID");
            sql.Append(" from tblAppointment");
            sql.Append(" where ID = ?");

            stmt = dataManager.CreateStatement(sql.ToString());
            if (stmt != null)
            {
                stmt.AddParameterWithString(forID);
                stmt.Open();
                stmt.ReadRow();

                this.IsNew = false;
                this.ID = forID;
                this.IsDeleted = stmt.ColumnBool(0);
                this.ForDate = stmt.ColumnDateTime(1);
                this.IsAllDay = stmt.ColumnBool(2);
                this.ForTime = stmt.ColumnInt(3);
                this.Duration = stmt.ColumnInt(4);
                this.Title = stmt.ColumnString(5);
                this.Body = stmt.ColumnString(6);
                this.CreatorID = stmt.ColumnInt(7);
                this.CreatedOn = stmt.ColumnDateTime(8);
                this.CalendarTypeID = stmt.ColumnString(9);
                this.InSync = (SyncState)stmt.ColumnInt(10);
                this.ForStudents = stmt.ColumnString(11);
                this.ClassID = stmt.ColumnInt(12);
                stmt.Close();
                // Without this, a freshly loaded appointment would compare against an old or empty
                // baseline and look edited.
                SaveState();
            }
        }


        /// <summary>
        /// An ordinary save marks an existing row Required, so AllDataForUpload picks it up.
        /// </summary>
        public void SaveData()
        {
            SaveData(SyncState.Required);
        }
        // syncState  : this is required to preserve current saved state on certain occasions
        // e.g. if saving during an import then syncState should be OK
        public void SaveData(SyncState syncState)
        {
            // Saves with the given sync state. Import passes OK so imported rows are not queued
            // for upload again.
            IDataStatement stmt;
            StringBuilder sql = new StringBuilder(670);

            // New rows stay New until uploaded. Every other row takes the given state, Required
            // from the plain overload and OK from Import.
            if (InSync != SyncState.New)
            {
                InSync = syncState;
            }
            if (IsNew)
            {
                // The insert writes IsDeleted as a literal 0. The update leaves IsDeleted,
                // CreatorID and CreatedOn unchanged.
                sql.Append("insert into tblAppointment (");
                sql.Append("  ID, ForDate,IsAllDay,ForTime,");
                sql.Append("  Duration,Title,Body,CalendarTypeID,");
                sql.Append("  InSync,IsDeleted,");
                sql.Append("  ForStudents,ClassID,");
                sql.Append("  CreatorID,CreatedOn");
                sql.Append(") values (?, ?,?,?, ?,?,?,?, ?,0, ?,?,?,?)");
            }
            else
            {
                sql.Append("update tblAppointment set");
                sql.Append("  ForDate = ?,IsAllDay = ?,ForTime = ?,");
                sql.Append("  Duration = ?,Title = ?,");
                sql.Append("  Body=?,CalendarTypeID = ?,");
                sql.Append("  InSync = ?");
                sql.Append(", ForStudents = ?,ClassID = ?");
                sql.Append("  where ID = ?");
            }
            stmt = dataManager.CreateStatement(sql.ToString());
            if (stmt != null)
            {
                // Parameters bind in placeholder order. ID comes first only for an insert, then
                // the shared block follows. Last come CreatorID and CreatedOn for an insert, or
                // the ID for the update's where clause.
                if (IsNew)
                {
                    stmt.AddParameterWithString(ID);
                }
                stmt.AddParameterWithDate(ForDate);
                stmt.AddParameterWithBool(IsAllDay);
                stmt.AddParameterWithInt(ForTime);
                stmt.AddParameterWithInt(Duration);
                stmt.AddParameterWithString(Title);
                stmt.AddParameterWithString(Body);
                stmt.AddParameterWithString(CalendarTypeID);
                stmt.AddParameterWithInt((int)InSync);
                stmt.AddParameterWithString(ForStudents);
                stmt.AddParameterWithInt(ClassID);
                if (IsNew)
                {
                    stmt.AddParameterWithInt(CreatorID);
                    stmt.AddParameterWithDateTime(CreatedOn);
                }
                else
                {
                    stmt.AddParameterWithString(ID);
                }
                try
                {
                    stmt.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    // Closes the statement whether or not execution throws.
                    stmt.Close();
                }
                // Reached only when the statement succeeds. After a failed insert, IsNew stays
                // true and the baseline is unchanged.
                this.IsNew = false;
                SaveState();
            }
        }


        // Save the state of important fields. This is so we can detect changes.
        private DateTime zForDate;
        private bool zIsAllDay;
        private int zForTime;
        private int zDuration;
        private string zTitle;
        private string zCalendarTypeID;
        private string zBody;
        private string zForStudents;
        private int zClassID;

        /// <summary>
        /// Records only the fields IsDirty compares. Title, Body and CalendarTypeID pass through
        /// dataManager.Clone, while ForStudents is assigned directly.
        /// </summary>
        public void SaveState()
        {
            zForDate = ForDate;
            zIsAllDay = IsAllDay;
            zForTime = ForTime;
            zDuration = Duration;
            zTitle = dataManager.Clone(this.Title);
            zBody = dataManager.Clone(this.Body);
            zCalendarTypeID = dataManager.Clone(CalendarTypeID);
            zForStudents = this.ForStudents;
            zClassID = this.ClassID;
        }

        /// <summary>
        /// Writes back through the property setters, so CalendarTypeID and ClassID run their
        /// database lookups again. The FormatText cache is left as it was.
        /// </summary>
        public void Restore()
        {
            this.ForDate = zForDate;
            this.IsAllDay = zIsAllDay;
            this.ForTime = zForTime;
            this.Duration = zDuration;
            this.Title = dataManager.Clone(zTitle);
            this.Body = dataManager.Clone(zBody);
            this.CalendarTypeID = dataManager.Clone(zCalendarTypeID);
            this.ForStudents = zForStudents;
            this.ClassID = zClassID;
        }

        /// <summary>
        /// Calls DisableRecord on this ID. Import's "D" action calls DeleteRecord instead.
        /// </summary>
        public void Delete()
        {
            dataManager.DisableRecord(ID, "tblAppointment");
        }

        // Check if any fields are DIRTY - have been edited
        private bool IsDirty()
        {
            // Starts as dirty and becomes clean only when all nine fields equal their saved
            // values. Strings compare by value with ==.
            bool state = true;
            if ((CalendarTypeID == zCalendarTypeID)
                && (ForDate == zForDate)
                && (IsAllDay == zIsAllDay)
                && (ForTime == zForTime)
                && (Duration == zDuration)
                && (Title == zTitle)
                && (Body == zBody)
                && (ForStudents == zForStudents)
                && (ClassID == zClassID))
            {
                state = false;
            }
            return state;
        }

        /// <summary>
        /// True only when the checked fields are valid and something has changed. ForTime and Body
        /// have no case in IsValid and so always pass, and CalendarType is not checked here.
        /// </summary>
        public bool IsComplete()
        {
            bool state = false;
            if ((IsValid(DataItem.Appointment_ForDate))
                && (IsValid(DataItem.Appointment_ForTime))
                && (IsValid(DataItem.Appointment_Duration))
                && (IsValid(DataItem.Appointment_Title))
                && (IsValid(DataItem.Appointment_Body))
                && (IsValid(DataItem.Appointment_ForStudents))
               )
            {
                state = IsDirty();
            }
            return state;
        }

        /// <summary>
        /// Item kinds without a case count as valid. A student list is required only when a class
        /// is set.
        /// </summary>
        public bool IsValid(DataItem dataItem)
        {
            bool isValid = true;
            switch (dataItem)
            {
                case DataItem.Appointment_Title:
                    isValid = !this.Title.IsEmpty();
                    break;
                case DataItem.Appointment_Duration:
                    isValid = this.Duration > 0;
                    break;
                case DataItem.Appointment_ForDate:
                    isValid = this.ForDate.IsSomething();
                    break;
                case DataItem.Appointment_CalendarType:
                    isValid = this.CalendarTypeID.IsSomething();
                    break;
                case DataItem.Appointment_ForStudents:
                    isValid = (ClassID == 0) || (ForStudents.IsSomething());
                    break;
                default:
                    break;
            }
            return isValid;
        }

        /// <summary>
        /// Action "D" removes the row and stops. Any other action loads every field from the row:
        /// "A" inserts and anything else updates. The save uses SyncState.OK so the row is not
        /// uploaded again. The creator, class and calendar type setters run their lookups during
        /// the import.
        /// </summary>
        public override void Import(JObject row)
        {
            string action = sanitizeString(row, "ACTION");
            string id = sanitizeString(row, "ID");
            if (action == "D")
            {
                dataManager.DeleteRecord(id, "tblAppointment");
        return;
            }
            this.IsNew = (action == "A");
            this.ID = id;
            this.IsDeleted = sanitizeBool(row, "IsDeleted");
            this.ForDate = sanitizeDateTime(row, "ForDate");
            this.IsAllDay = sanitizeBool(row, "IsAllDay");
            this.ForTime = sanitizeInt(row, "ForTime");
            this.Duration = sanitizeInt(row, "Duration");
            this.Title = sanitizeString(row, "Title");
            this.Body = sanitizeString(row, "Body");
            this.CreatorID = sanitizeInt(row, "CreatorID");
            this.CreatedOn = sanitizeDateTime(row, "CreatedOn");
            this.CalendarTypeID = sanitizeString(row, "CalendarTypeID");
            this.InSync = SyncState.OK;
            this.ClassID = sanitizeInt(row, "ClassID");
            this.ForStudents = sanitizeString(row, "ForStudents");
            this.SaveData(SyncState.OK);
        }

        /// <summary>
        /// Loads each row whose InSync column is not 1 as a full Appointment through LoadData. Each
        /// loaded row therefore triggers its setter lookups.
        /// </summary>
        public static List<IExportData> AllDataForUpload()
        {
            List<IExportData> recs = new List<IExportData>(4);

            IDataManager dm = MessageBoard.DataManager;
            IDataStatement stmt;
            Appointment appt;
            string apptID;

            string sql = string.Format("select ID from tblAppointment where InSync != 1");

            stmt = dm.CreateStatement(sql);

            if (stmt != null)
            {
                stmt.Open();
                while (stmt.ReadRow())
                {
                    apptID = stmt.ColumnString(0);
                    appt = new Appointment();
                    appt.LoadData(apptID);
                    recs.Add(appt);
                }
                stmt.Close();
            }

            return recs;
        }

        /// <summary>
        /// A deleted row sends only ACTION "D" and its ID. Other rows send all fields with "A"
        /// while the sync state is New, or "U" otherwise. ClassID is not sent, but SubjectName is.
        /// Dates use the ANSI formats.
        /// </summary>
        public Dictionary<string, object> JSONRow()
        {
            Dictionary<string, object> row = new Dictionary<string, object>(22);
            string action;

            if (this.IsDeleted)
            {
                action = "D"; // Pseudo-action - not in tblAppointment, used to signal deleted row to server
            }
            else
            {
                if (InSync == SyncState.New)
                {
                    action = "A";
                }
                else
                {
                    action = "U";
                }
                row.Add("IsDeleted", this.IsDeleted);
                row.Add("ForDate", this.ForDate.formatAnsiDate());
                row.Add("IsAllDay", this.IsAllDay);
                row.Add("ForTime", this.ForTime);
                row.Add("Duration", this.Duration);
                row.Add("Title", Title);
                row.Add("Body", Body);
                row.Add("CreatorID", CreatorID);
                row.Add("CreatedOn", CreatedOn.formatAnsiDateTime());
                row.Add("CalendarTypeID", CalendarTypeID);
                row.Add("ForStudents", ForStudents);
                row.Add("SubjectName", SubjectName);
            }
            row.Add("ACTION", action);
            row.Add("ID", ID);
            return row;
        }

        /// <summary>
        /// Returns an empty list when no calendars are selected. The inner join drops appointments
        /// whose calendar type has no row. The filter text from MessageBoard is appended to the SQL
        /// as it is.
        /// </summary>
        public static List<Appointment> AllDayAppointments(DateTime forDate)
        {
            List<Appointment> recs = new List<Appointment>(3);

            if (CalendarType.HasCalendarsSelected)
            {

                StringBuilder sql = new StringBuilder(250);

                sql.Append("select a.ID");
                sql.Append("  from tblAppointment a");
                sql.Append("  join tblCalendarType ct on a.CalendarTypeID = ct.ID");
                sql.Append(" where a.IsDeleted = 0 and IsAllDay = 1 and ForDate = ?");
                if (CalendarType.HasCalendarsFilter)
                {
                    sql.Append(string.Format(" and a.CalendarTypeID {0}", MessageBoard.CalendarsFilter));
                }

                IDataManager dm;
                IDataStatement stmt;
                Appointment appt;

                dm = MessageBoard.DataManager;
                stmt = dm.CreateStatement(sql.ToString());

                if (stmt != null)
                {
                    stmt.AddParameterWithDate(forDate);
                    stmt.Open();
                    while (stmt.ReadRow())
                    {
                        appt = new Appointment();
                        appt.LoadData(stmt.ColumnString(0));
                        recs.Add(appt);
                    }
                    stmt.Close();
                }
            }
            return recs;
        }

        /// <summary>
        /// By default leaves out all-day entries, with coalesce counting a null IsAllDay as not
        /// all-day. Results are ordered by start time.
        /// </summary>
        public static List<Appointment> AllAppointmentsForADay(DateTime forDate, bool excludeAllDay = true)
        {
            List<Appointment> recs = new List<Appointment>(8);

            if (CalendarType.HasCalendarsSelected)
            {
                StringBuilder sql = new StringBuilder(300);

                sql.Append("select a.ID");
                sql.Append("  from tblAppointment a");
                sql.Append("  join tblCalendarType ct on a.CalendarTypeID = ct.ID");
                sql.Append(" where a.IsDeleted = 0 and ForDate = ?");
                if (excludeAllDay) sql.Append(" and coalesce(a.IsAllDay,0) = 0");
                if (CalendarType.HasCalendarsFilter)
                {
                    sql.Append(string.Format(" and a.CalendarTypeID {0}", MessageBoard.CalendarsFilter));
                }
                sql.Append(" order by a.ForTime");

                IDataManager dm;
                IDataStatement stmt;
                Appointment appt;

                dm = MessageBoard.DataManager;
                stmt = dm.CreateStatement(sql.ToString());

                if (stmt != null)
                {
                    stmt.AddParameterWithDate(forDate);
                    stmt.Open();
                    while (stmt.ReadRow())
                    {
                        appt = new Appointment();
                        appt.LoadData(stmt.ColumnString(0));
                        recs.Add(appt);
                    }
                    stmt.Close();
                }
            }
            return recs;
        }

        /// <summary>
        /// Counts undeleted appointments between 2000 and 2199 without the calendar filter. Above
        /// 500, the range starts ten days before the current date instead. AppointmentsList still
        /// caps its result at 500 rows.
        /// </summary>
        public static List<GroupAppointments> AllAppointments()
        {
            DateTime fromDate = new DateTime(2000, 1, 1);
            DateTime toDate = new DateTime(2199, 12, 31);
            IDataManager dm;
            IDataStatement stmt;
            int count;

            string sql = "select count(a.ID) from tblAppointment a join tblCalendarType ct on a.CalendarTypeID = ct.ID where a.IsDeleted = 0 and (ForDate between ? and ?)";
            dm = MessageBoard.DataManager;
            stmt = dm.CreateStatement(sql);
            stmt.AddParameterWithDate(fromDate);
            stmt.AddParameterWithDate(toDate);
            stmt.Open();
            stmt.ReadRow();
            count = stmt.ColumnInt(0);
            stmt.Close();
            if (count > 500)
            {
                fromDate = MessageBoard.CurrentDate.AddDays(-10);
            }

            return AppointmentsList(fromDate, toDate, 100);
        }

        /// <summary>
        /// Covers forDate through the last day of its month. The start is not moved back to the
        /// 1st, so the 15th of a 30-day month covers the 15th to the 30th.
        /// </summary>
        public static List<GroupAppointments> AllAppointmentsForAMonth(DateTime forDate)
        {
            int daysInMonth = DateTime.DaysInMonth(forDate.Year, forDate.Month);
            DateTime endDate = new DateTime(forDate.Year, forDate.Month, daysInMonth);
            return AppointmentsList(forDate, endDate, 20);
        }

        /// <summary>
        /// Builds one group for each ANSI date key. This works because rows are ordered by ForDate,
        /// so the rows for one date arrive together. The first row always starts a group because no
        /// key equals the starting empty key. capacity only sizes the list at the start, and the
        /// query returns at most 500 rows.
        /// </summary>
        public static List<GroupAppointments> AppointmentsList(DateTime forDate, DateTime endDate, int capacity = 20)
        {

            List<GroupAppointments> recs = new List<GroupAppointments>(capacity);

            if (CalendarType.HasCalendarsSelected)
            {
                string currDateKey = "";

                IDataManager dm;
                IDataStatement stmt;
                Appointment appt;
                GroupAppointments currRec = null;
                string dateKey;
                StringBuilder sql = new StringBuilder(300);

                sql.Append("select a.ID");
                sql.Append("  from tblAppointment a ");
                sql.Append("  join tblCalendarType ct on a.CalendarTypeID = ct.ID ");
                sql.Append(" where a.IsDeleted = 0 and (ForDate between ? and ?)");
                if (CalendarType.HasCalendarsFilter)
                {
                    sql.Append(string.Format(" and a.CalendarTypeID {0}", MessageBoard.CalendarsFilter));
                }
                sql.Append(" order by a.ForDate,a.ForTime limit 500");

                dm = MessageBoard.DataManager;
                stmt = dm.CreateStatement(sql.ToString());
                if (stmt != null)
                {
                    stmt.AddParameterWithDate(forDate);
                    stmt.AddParameterWithDate(endDate);
                    stmt.Open();
                    while (stmt.ReadRow())
                    {
                        appt = new Appointment();
                        appt.LoadData(stmt.ColumnString(0));
                        dateKey = DateExtensions.formatAnsiDate(appt.ForDate);
                        if (dateKey != currDateKey)
                        {
                            currRec = new GroupAppointments(dateKey);
                            recs.Add(currRec);
                            currDateKey = dateKey;
                        }
                        currRec.Items.Add(appt);
                    }
                    stmt.Close();
                }
            }
            return recs;
        }
    }
}
