using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanvoza.Core
{
  /// <summary>
  /// One student's mark on one roll, kept in tblRollAttendee and exported as its own row.
  /// </summary>
  public class RollAttendee : App4ImportObject, IExportData
  {
    int _studentID;
    /// <summary>
    /// If loaded or created
    /// </summary>
    public bool IsNew
    {
      get;
      set;
    }

    /// <summary>
    /// ID of the attendee in tblRollAttendee
    /// </summary>
    public string ID
    {
      get;
      set;
    }

    /// <summary>
    /// Roll attendance ID
    /// </summary>
    public string RollAttendanceID
    {
      get;
      set;
    }

    /// <summary>
    /// Present or not?
    /// </summary>
    public RollStatus Status
    {
      get;
      set;
    }

    /// <summary>
    /// bubble #
    /// </summary>
    public string ThumbnailID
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
    /// Get/Set
    /// </summary>
    public int StudentID
    {
      get { return _studentID; }
      // Every assignment loads the student from the database and caches the full name. This setter
      // is the only place StudentName changes, so loading, creating and importing all refresh it.
      set {
                _studentID = value;
        Student student = new Student();
        student.LoadData(_studentID);
        _studentName = student.FullName;
      }
    }

    string _studentName;
    public string StudentName
    {
      get { return _studentName; }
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

        RollStatus zStatus;
    /// <summary>
    /// Builds an unsaved attendee for a roll. It has its ID before it is first saved, and InSync
    /// is New, so the first export sends it as an add ("A").
    /// </summary>
    public void loadNew(string attendanceID,int studentID,string timetableID)
    {
      //** Create a new record
      this.ID = Utils.NewID();
      this.IsNew = true;
      this.RollAttendanceID = attendanceID;
      this.StudentID = studentID;
      this.ThumbnailID = timetableID;
      //** Absent by defautl
      this.Status = RollStatus.None;
      this.InSync = SyncState.New;
      zStatus = this.Status;
    }

    /// <summary>
    /// Load this data
    /// </summary>
    /// <param name="forID"></param>
    public void LoadData(string forID)
    {
      //** Load the base object
      IDataStatement statement;
      StringBuilder sql = new StringBuilder(100);
      // tblRollAttendee keeps no ThumbnailID: it is the student's timetable number.
      sql.Append("select RollAttendanceID,StudentID,Status,(select TimeTableID from tblStudent s where s.ID = tblRollAttendee.StudentID),InSync");
      sql.Append("  from tblRollAttendee");
      sql.Append(" where ID = ?");
      statement = dataManager.CreateStatement(sql.ToString());
      if (statement != null)
      {
        statement.AddParameterWithString(forID);
        statement.Open();
        statement.ReadRow();
        //** Current flag
        this.IsNew = false;
        //**
        this.ID = forID;
        this.RollAttendanceID = statement.ColumnString(0);
        // Assigning StudentID here also loads the student's name.
        this.StudentID = statement.ColumnInt(1);
        this.Status = (RollStatus)statement.ColumnInt(2);
        this.ThumbnailID = statement.ColumnString(3);
        this.InSync = (SyncState)statement.ColumnInt(4);
        statement.Close();
        //**
      }
    }

    /// <summary>
    /// Overloaded
    /// </summary>
    public void SaveData()
    {
      // A plain save marks the attendee as needing upload.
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

      // An attendee still in the New state stays New until an import sets it to OK.
      if (this.InSync != SyncState.New)
      {
        this.InSync = syncState;
      }
         //**
      if (this.IsNew == true)
      {
        // ID comes first for an insert and last for an update.
        sql.Append("insert into tblRollAttendee (ID, RollAttendanceID,StudentID,Status,InSync)");
        sql.Append(" values (?, ?,?,?,?)");
      }
      else
      {
        sql.Append("update tblRollAttendee set RollAttendanceID = ?,StudentID = ?,Status = ?,InSync = ?");
        sql.Append("  where ID = ?");
      }
      //** Save basic info
      statement = dataManager.CreateStatement(sql.ToString());
      if (statement != null)
      {
        if (this.IsNew == true)
        {
          statement.AddParameterWithString(this.ID);
        }
        statement.AddParameterWithString(this.RollAttendanceID);
        statement.AddParameterWithInt(this.StudentID);
        statement.AddParameterWithInt((int)this.Status);
        statement.AddParameterWithInt((int)this.InSync);
        if (this.IsNew == false)
        {
          statement.AddParameterWithString(this.ID);
        }
        try
        {
          statement.ExecuteNonQuery();
        }
        catch(Exception)
        {
          throw;
        }
        finally
        {
          statement.Close();
        }
        // Any later save of this object runs as an update.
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
            if (action == "D")
            {
                //** DELETE REGARDLESS
                dataManager.DeleteRecord(id, "tblRollAttendee");
            }
            else
            {
                //** All columns
                this.IsNew = action == "A";
                this.ID = id;

                this.RollAttendanceID = sanitizeString(row, "RollAttendanceID");
                // The name is not read from the row. The StudentID setter reloads it from the
                // local student table.
                this.StudentID = sanitizeInt(row, "StudentID");
                this.Status = (RollStatus)sanitizeInt(row, "Status");
                this.ThumbnailID = sanitizeString(row, "ThumbnailID");

                // Setting OK first stops the New guard in SaveData from keeping an earlier New
                // state.
                this.InSync = SyncState.OK;
                SaveData(SyncState.OK);
            }
        }

        public static List<IExportData> AllDataForUpload()
    {
      //** Return all attendees that are not in sync
      List<IExportData> items = new List<IExportData>(20);
      IDataManager dm = MessageBoard.DataManager;
      IDataStatement statement;

      string attendeeID;
      RollAttendee item;
      // Attendees whose InSync value is not 1 are exported, whatever state their roll is in.
      string sql = string.Format("select ID from tblRollAttendee where InSync != 1");
      statement = dm.CreateStatement(sql);
      if (statement != null)
      {
        statement.Open();
        while (statement.ReadRow() == true)
        {
          attendeeID = statement.ColumnString(0);
          item = new RollAttendee();
          item.LoadData(attendeeID);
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
      Dictionary<string, object> dict = new Dictionary<string, object>(7);
      string action;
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
      dict.Add("RollAttendanceID", this.RollAttendanceID);
      dict.Add("StudentID", this.StudentID);
      // The enum is added as is. Import reads Status back as an integer.
      dict.Add("Status", this.Status);
      dict.Add("ThumbnailID", this.ThumbnailID);
      // Import ignores StudentName and rebuilds it from StudentID.
      dict.Add("StudentName", this.StudentName);
      return dict;
    }
  }
}
