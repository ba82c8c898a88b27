/*
 * Keeps one class's roll for one day in tblRollAttendance, together with its ordered attendee
 * list, and moves rolls between the local store and JSON rows used for sync. LoadNew starts a roll
 * and builds one unsaved attendee per student of the class; LoadData reads a saved roll and then
 * its saved attendees. SaveData writes only the roll row, never the attendees. Import applies an
 * incoming row (delete, add or update), and AllDataForUpload with JSONRow produces the outgoing
 * rows. IsNew picks insert versus update and saved versus fresh attendees, and InSync decides
 * whether an export is sent as an add or an update.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanvoza.Core
{
    public class RollAttendance : App4ImportObject, IExportData
    {
      /// <summary>
      /// Stays null until LoadData or LoadNew calls loadAttendees, so Attendees returns null on an
      /// object that was only constructed or imported.
      /// </summary>
      List<RollAttendee> _attendees;
    
    public RollAttendance()
      {

      }

      /// <summary>
      /// If loaded or created
      /// </summary>
      public bool IsNew
      {
        get;
        set;
      }

      /// <summary>
      /// ID of the roll in tblRollAttendance
      /// </summary>
      public string ID
      {
        get;
        set;
      }

      /// <summary>
      /// Class ID
      /// </summary>
      public int ClassID
      {
        get;
        set;
      }

      /// <summary>
      /// For this day
      /// </summary>
      public DateTime ForDate
      {
        get;
        set;
      }

      /// <summary>
      /// Who did this
      /// </summary>
      public int MarkedBy
      {
        get;
        set;
      }


      /// <summary>
      /// Which subjet took this roll
      /// </summary>
      public string Subject
      {
        get;
        set;
      }

      /// <summary>
      /// Sync status
      /// </summary>
      public SyncState InSync
      {
        get;
        set;
      }

      /// <summary>
      /// List attending
      /// </summary>
      public List<RollAttendee> Attendees
      {
        get { return _attendees; }
      }


        /// <summary>
        /// What I do
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get
            {
                return SyncFlags.RollMarking;

            }
        }


        /// <summary>
        /// Column 4 is selected as null and never read, so InSync comes from column 5. IsNew is
        /// cleared before loadAttendees so that the saved attendee rows of this roll are read, not
        /// a fresh list.
        /// </summary>
        public void LoadData(string forID)
        {
            //** Load the base object
            IDataStatement statement;
            StringBuilder sql = new StringBuilder(100);
            // tblRollAttendance keeps no Subject: it is the class's subject in the timetable. The
            // attendees are read by loadAttendees.
            sql.Append("select ClassID,ForDate,MarkedBy,(select Subject from tblTimeTable t where t.ClassID = tblRollAttendance.ClassID),null,InSync");
            sql.Append("  from tblRollAttendance");
            sql.Append(" where ID = ?");
            statement = dataManager.CreateStatement(sql.ToString());
            if (statement != null)
            {
                // Reads the first row only, and the result of ReadRow is not checked.
                statement.AddParameterWithString(forID);
                statement.Open();
                statement.ReadRow();
                //** Current flag
                this.IsNew = false;
                //**
                this.ID = forID;
                this.ClassID = statement.ColumnInt(0);
                this.ForDate = statement.ColumnDateTime(1);
                this.MarkedBy = statement.ColumnInt(2);
                this.Subject = statement.ColumnString(3);
                this.InSync = (SyncState)statement.ColumnInt(5);
                statement.Close();
                //**
                loadAttendees();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch on every call. Both branches sort by last name and then
        /// first name, so the list order matches between a new roll and a reloaded one.
        /// </summary>
        void loadAttendees()
        {
            _attendees = new List<RollAttendee>();
            IDataStatement statement;
            RollAttendee attendee;
            string attendeeID;

            if (IsNew)
            {
                //** Create a new list
                statement = dataManager.CreateStatement("select s.ID,s.TimeTableID from tblStudentClasses sc " +
                    "join tblStudent s on sc.StudentID = s.ID where sc.ClassID = ? order by s.LastName,s.FirstName");
                // Each new attendee takes this.ID as its roll ID, so ID must be set before this
                // runs; LoadNew assigns it first.
                statement.AddParameterWithInt(this.ClassID);
                statement.Open();

                while (statement.ReadRow() == true)
                {
                    int studentID = statement.ColumnInt(0);
                    //** Timetable number comes back as the thumbnail
                    string thumbnailID = statement.ColumnString(1);
                    attendee = new RollAttendee();
                    attendee.loadNew(this.ID, studentID, thumbnailID);
                    _attendees.Add(attendee);
                }
            }
            else
            {
                //**
                statement = dataManager.CreateStatement("select a.ID from tblRollAttendee a " +
                    "join tblStudent s on a.StudentID = s.ID where a.RollAttendanceID = ? order by s.LastName,s.FirstName");
                // Every attendee is loaded with its own query, so a roll of 30 students runs 31
                // queries here.
                statement.AddParameterWithString(this.ID);
                statement.Open();
                while (statement.ReadRow() == true)
                {
                    attendeeID = statement.ColumnString(0);
                    attendee = new RollAttendee();
                    attendee.LoadData(attendeeID);
                    _attendees.Add(attendee);
                }
            }

            statement.Close();
        }

        /// <summary>
        /// Overloaded
        /// </summary>
        public void SaveData()
        {
            // With no state given, a roll that is already saved becomes Required. A roll whose
            // InSync is New keeps New, so it is still exported as an add.
            SaveData(SyncState.Required);
        }

        /// <summary>
        /// overloaded
        /// </summary>
        /// <param name="syncState"></param>
        public void SaveData(SyncState syncState)
      {
        IDataStatement statement;
        StringBuilder sql = new StringBuilder(100);
        // New is never overwritten here. A roll keeps New until Import sets OK before it saves.
        if (this.InSync != SyncState.New)
        {
          this.InSync = syncState;
        }
        if (this.IsNew == true)
        {
          sql.Append("insert into tblRollAttendance (ID, ClassID,ForDate,MarkedBy, InSync)");
          sql.Append(" values (?, ?,?,?, ?)");
        }
        else
        {
          sql.Append("update tblRollAttendance set ClassID = ?,ForDate = ?,MarkedBy = ?,InSync = ?");
          sql.Append("  where ID = ?");
        }
        //** Save basic info
        statement = dataManager.CreateStatement(sql.ToString());
        if (statement != null)
        {
          // The ID goes first in an insert and last in an update, matching where its placeholder
          // sits in each statement.
          if (this.IsNew == true)
          {
            statement.AddParameterWithString(this.ID);
          }
          statement.AddParameterWithInt(this.ClassID);
          statement.AddParameterWithDate(this.ForDate);
          statement.AddParameterWithInt(this.MarkedBy);
          statement.AddParameterWithInt((int)this.InSync);
          if (this.IsNew == false)
          {
            statement.AddParameterWithString(this.ID);
          }
          try
          {
            // A failure comes back as a plain Exception that carries only the message. The
            // statement is still closed, and IsNew stays true, so the next save tries the insert
            // again.
            statement.ExecuteNonQuery();
          }
          catch(Exception ex)
          {
            throw new Exception(ex.Message);
          }
          finally
          {
            statement.Close();
          }
          // Set only after a successful write, so a later SaveData becomes an update.
          this.IsNew = false;
        }
        //** No subobjects we need to save
      }

        /// <summary>
        /// Overlaod
        /// </summary>
        /// <param name="row"></param>
        public override void Import(JObject row)
        {

            //** Check what I do
            string action = sanitizeString(row, "ACTION");
            string id = sanitizeString(row, "ID");
            // An ID marked "D" is deleted whether or not it exists locally. "A" inserts, and any
            // other action updates the existing row.
            if (action == "D")
            {
                //** DELETE REGARDLESS
                dataManager.DeleteRecord(id, "tblRollAttendance");
            }
            else
            {
                //** All columns
                this.IsNew = action == "A";
                this.ID = id;

                this.ClassID = sanitizeInt(row, "ClassID");
                this.ForDate = sanitizeDateTime(row, "ForDate");
                this.MarkedBy = sanitizeInt(row, "MarkedBy");
                // Subject is kept on the object only. SaveData writes no Subject column, and
                // LoadData takes it from the timetable.
                this.Subject = sanitizeString(row, "Subject");

                // Set before saving, because SaveData leaves a New state untouched. With OK set,
                // SaveData(OK) stores the imported row as already in sync.
                this.InSync = SyncState.OK;
                SaveData(SyncState.OK);
            }
        }

        /// <summary>
        /// Every roll whose InSync column is not 1 is loaded in full, attendees included, through
        /// LoadData.
        /// </summary>
        public static List<IExportData> AllDataForUpload()
        {
            //** Return all rolls that are not in sync
            List<IExportData> items = new List<IExportData>(4);
            IDataManager dm = Lanvoza.Core.MessageBoard.DataManager;
            IDataStatement statement;

            string rollID;
            RollAttendance item;
            string sql = string.Format("select ID from tblRollAttendance where InSync != 1");
            statement = dm.CreateStatement(sql);
            if (statement != null)
            {
                statement.Open();
                while (statement.ReadRow() == true)
                {
                    rollID = statement.ColumnString(0);
                    item = new RollAttendance();
                    item.LoadData(rollID);
                    items.Add(item);
                }
                statement.Close();
            }
            return items;
        }

        /// <summary>
        /// Return all data as an object that can be turned into JSON
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<string, object> JSONRow()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>(8);
            string action;
            // Only a roll still in the New state is sent as an add. Any other state, including an
            // imported roll, is sent as an update.
            if (this.InSync == SyncState.New)
            {
                action = "A";
            }
            else
            {
                action = "U";
            }
            dict.Add("ACTION", action);
            dict.Add("ID", this.ID);
            dict.Add("ClassID", this.ClassID);
            // The date is sent through formatAnsiDate rather than as a DateTime, so the row holds
            // text.
            dict.Add("ForDate", this.ForDate.formatAnsiDate());
            dict.Add("MarkedBy", this.MarkedBy);
            dict.Add("Subject", this.Subject);
            return dict;
        }

        /// <summary>
        /// Starts the roll of a class on a day, with one unmarked attendee per student of the class.
        /// </summary>
        public void LoadNew(int classID, DateTime forDate)
        {
            // IsNew is set before loadAttendees, so the list is built from the class's students
            // with status None and is not read from saved rows. Nothing is written until SaveData
            // is called.
            this.IsNew = true;
            this.ID = Utils.NewID();
            this.ClassID = classID;
            this.ForDate = forDate;
            // The current user is recorded as the marker at the time the roll is started, not when
            // it is saved.
            this.MarkedBy = MessageBoard.CurrentUser.UserID;
            this.InSync = SyncState.New;
            loadAttendees();
        }

        /// <summary>
        /// The classes of the teacher's timetable on forDate, in order of their first period: ID is
        /// the class, Text its name. A class whose roll is marked for that day has IsSelected set and
        /// the roll's ID in Key.
        /// </summary>
        public static List<ListItem> ListOfClasses(DateTime forDate)
        {
            List<ListItem> rows = new List<ListItem>(10);
            // The left join leaves r.ID null for a class with no roll on forDate. Grouping by
            // class collapses a class taught in several periods into one item, placed by its
            // earliest start time.
            IDataStatement statement = MessageBoard.DataManager.CreateStatement(
                "select t.ClassID,c.ClassName,r.ID from tblTimeTable t join tblClass c on t.ClassID = c.ID" +
                " left join tblRollAttendance r on r.ClassID = t.ClassID and r.ForDate = ?" +
                " where t.DayNo = ? group by t.ClassID order by min(t.StartTime)");
            statement.AddParameterWithDate(forDate);
            // DayNo is matched against TimeTable.DayInCycle(forDate), not against the calendar
            // weekday.
            statement.AddParameterWithInt(TimeTable.DayInCycle(forDate));
            while (statement.ReadRow())
            {
                // A null roll ID makes IsSelected false and leaves Key null.
                ListItem item = new ListItem(statement.ColumnInt(0), statement.ColumnString(1), statement.ColumnString(2) != null);
                item.Key = statement.ColumnString(2);
                rows.Add(item);
            }
            statement.Close();
            return rows;
        }
    }
}
