/*
 * Stores, loads and syncs dated notes about a student in tblStudentNotes, and builds student lists
 * and comment text from them. A note is created with LoadNew or read with LoadData, edited, then
 * written by SaveData, which inserts or updates according to IsNew and records a SyncState.
 * SaveState snapshots StudentID, ForDate and Note after each load and save, so Restore can roll
 * back to those values and IsDirty can compare against them. For sync, Import applies incoming
 * rows by their ACTION code, while AllDataForUpload collects every row not marked OK and JSONRow
 * turns each one into an outgoing row.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Text;

namespace Lanvoza.Core
{
  public class StudentNotes : App4ImportObject, IExportData
  {
    // Instance variables -----

    private bool       _isImporting;
    /// <summary>
    /// Backing value for StudentID; its setter also fills _studentName, which StudentName returns.
    /// </summary>
    private int        _studentID;
    private string     _studentName;

    /// <summary>
    /// Snapshot written by SaveState and read back by Restore; zForDate and zNote are also compared
    /// in IsDirty.
    /// </summary>
    private int        zStudentID;
    private DateTime   zForDate;
    private string     zNote;

    // Properties ----------

    public bool IsNew { get; set; }

    public string     ID       { get; set; }
    public DateTime   ForDate  { get; set; }
    public string     Note     { get; set; }
    public bool       IsDeleted { get; set; }
    public SyncState  InSync    { get; set; }
    public int StudentID
    {
      get
      {
        return _studentID;
      }
      set
      {
        Student    s;

        _studentID = value;
        // While importing, the Student lookup is skipped and StudentName is not refreshed.
        // Otherwise every assignment, including those in LoadData and Restore, loads the Student
        // row to build the name.
        if (_isImporting)
          return;

        s = new Student();
        s.LoadData(_studentID);
        _studentName = Utils.FullAndPreferredName(s.FirstName, s.PreferredName, s.LastName);
      }
    }
    public string StudentName
    {
      get { return _studentName; }
    }

    public override SyncFlags ImpactedFlags
    {
      get { return SyncFlags.Students; }
    }

    // Methods ---------

    public void LoadNew()
    {
      IsNew = true;
      // The string ID comes from Utils.NewID, not from the database, so it must be set here before
      // the insert in SaveData binds it.
      ID    = Utils.NewID();
    }

    public void LoadData(string forID)
    {
      IDataStatement   dbCmd;
      StringBuilder    sql = new StringBuilder(100);

      sql.Append("select StudentID,ForDate,Note,IsDeleted,InSync");
      sql.Append("  from tblStudentNotes");
      sql.Append(" where ID = ?");
      dbCmd = dataManager.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.AddParameterWithString(forID);
        dbCmd.Open();
        dbCmd.ReadRow();
        this.IsNew = false;
        this.ID    = forID;
        // Assigning through the StudentID setter also loads the student's name.
        StudentID  = dbCmd.ColumnInt(0);
        ForDate    = dbCmd.ColumnDateTime(1);
        Note       = dbCmd.ColumnString(2);
        IsDeleted  = dbCmd.ColumnBool(3);
        InSync     = (SyncState)dbCmd.ColumnInt(4);
        dbCmd.Close();
        // Taking the snapshot right after loading means IsDirty reports false until ForDate or
        // Note changes.
        SaveState();
      }
    }

    public void SaveData()
    {
      // Plain saves mark the note as needing upload.
      SaveData(SyncState.Required);
    }

    public void SaveData(SyncState syncState)
    {
      IDataStatement   dbCmd;
      StringBuilder    sql = new StringBuilder(180);

      // A note already marked Required keeps that state whatever is passed. For example, if InSync
      // is Required and SaveData(SyncState.OK) runs, Required is still written; if InSync is OK,
      // it becomes syncState.
      if (InSync != SyncState.Required)
        InSync = syncState;
      if (IsNew)
      {
        sql.Append("insert into tblStudentNotes (");
        sql.Append("  ID, StudentID,ForDate,Note,");
        sql.Append("  IsDeleted,InSync)");
        // IsDeleted is written as 0 on insert and is not part of the update statement.
        sql.Append(" values (?, ?,?,?, 0,?)");
      }
      else
      {
        sql.Append("update tblStudentNotes set");
        sql.Append("  StudentID = ?,ForDate = ?,Note = ?,");
        sql.Append("  InSync = ?");
        sql.Append("  where ID = ?");
      }

      dbCmd = dataManager.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        // Parameters bind by position, so ID comes first on insert and last on update, where it
        // fills the where clause.
        if (this.IsNew)
          dbCmd.AddParameterWithString(this.ID);

        dbCmd.AddParameterWithInt(StudentID);
        dbCmd.AddParameterWithDate(ForDate);
        dbCmd.AddParameterWithString(Note);
        dbCmd.AddParameterWithInt((int)InSync);
        
        if (!this.IsNew)
          dbCmd.AddParameterWithString(this.ID);

        try
        {
          dbCmd.ExecuteNonQuery();
        }
        catch (Exception)
        {
          throw;
        }
        finally
        {
          dbCmd.Close();
        }
        IsNew = false;
        // The saved values become the new snapshot, and later saves take the update path.
        SaveState();
      }
    }

    public void SaveState()
    {
      zStudentID = StudentID;
      zForDate   = ForDate;
      zNote      = dataManager.Clone(Note);
    }

    public void Restore()
    {
      // Restoring StudentID goes through the setter, so the student's name is reloaded unless an
      // import is running.
      StudentID = zStudentID;
      ForDate   = zForDate;
      Note      = dataManager.Clone(zNote);
    }

    private bool IsValid(DataItem item)
    {
      bool     retVal = false;

      switch (item)
      {
        case DataItem.StudentNote_ForDate:
          if (ForDate == DateTime.MinValue)
            break;
          break;

        case DataItem.StudentNote_Note:
          if (Note.IsEmpty())
            break;
          break;
      }
      return retVal;
    }

    private bool IsDirty()
    {
      bool     retVal = true;

      // Only ForDate and Note are compared, so a changed StudentID on its own leaves the note not
      // dirty.
      if (ForDate == zForDate && Note == zNote)
        retVal = false;
      return retVal;
    }

    // Import/Export

    public override void Import(JObject row)
    {
      string      action, id;

      action = sanitizeString(row, "ACTION");
      id     = sanitizeString(row, "ID");

      // ACTION D deletes the row by ID and skips the other fields; A inserts and any other value
      // updates.
      if (action == "D")
      {
        dataManager.DeleteRecord(id, "tblStudentNotes");
        return;
      }

      // Set before StudentID is assigned so that the setter skips the Student lookup.
      _isImporting = true;
      IsNew        = (action == "A");
      this.ID      = id;
      StudentID    = sanitizeInt(row, "StudentID");
      ForDate      = sanitizeDateTime(row, "ForDate");
      Note         = sanitizeString(row, "Note");
      IsDeleted    = sanitizeBool(row, "IsDeleted");
      // Setting OK here and passing OK to SaveData stores the row as OK. AllDataForUpload selects
      // only rows that are not OK, so it leaves this row out.
      InSync       = SyncState.OK;
      SaveData(SyncState.OK);
    }

    // IExportData

    public static List<IExportData> AllDataForUpload()
    {
      List<IExportData> list = new List<IExportData>(4);
      IDataManager mgr = MessageBoard.DataManager;
      IDataStatement dbCmd;
      StudentNotes item;
      string id;

      // Deleted notes are not filtered out here, so they are uploaded too, and JSONRow marks them
      // D.
      string sql = string.Format("select ID from tblStudentNotes where InSync != {0}", (int)SyncState.OK);
      dbCmd = mgr.CreateStatement(sql);
      if (dbCmd != null)
      {
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          id = dbCmd.ColumnString(0);
          item = new StudentNotes();
          // Each ID is loaded in full with its own query.
          item.LoadData(id);
          list.Add(item);
        }
        dbCmd.Close();
      }
      return list;
    }

    public Dictionary<string, object> JSONRow()
    {
      Dictionary<string, object> row = new Dictionary<string, object>(8);
      string action;

      // A deleted note sends only ACTION and ID.
      if (IsDeleted)
        action = "D";
      else
      {
        // InSync of Required gives action A, and any other state gives U. A note made with LoadNew
        // and saved with SaveData() is Required, so it goes out as A.
        if (InSync == SyncState.Required)
          action = "A";
        else
          action = "U";
        row.Add("StudentID", StudentID);
        row.Add("ForDate", ForDate.formatAnsiDate());
        row.Add("Note", Note);
        row.Add("IsDeleted", IsDeleted);
        // StudentName holds a value only if the StudentID setter ran outside an import.
        row.Add("StudentName", StudentName);
      }
      row.Add("ACTION", action);
      row.Add("ID", ID);

      return row;
    }

    // Statics -------------

    public static List<StudentNotes> listOfDatesForStudent(int studentID)
    {
      List<StudentNotes>  list = new List<StudentNotes>(20);
      IDataStatement      dbCmd;
      string              sql;
      StudentNotes        sn;
      IDataManager        mgr = MessageBoard.DataManager;
      string              id;

      // There is no order by clause, so the list comes back in whatever order the database
      // returns.
      sql = "select ID from tblStudentNotes where coalesce(IsDeleted,0) = 0 and StudentID = ?";
      dbCmd = mgr.CreateStatement(sql);
      if (dbCmd != null)
      {
        dbCmd.AddParameterWithInt(studentID);
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          id = dbCmd.ColumnString(0);
          sn = new StudentNotes();
          sn.LoadData(id);
          list.Add(sn);
        }
        dbCmd.Close();
      }
      return list;
    }

    public static List<StudentNotes> ListOfCommentsForStudent(int studentID)
    {
      List<StudentNotes>  list = new List<StudentNotes>(10);
      IDataStatement      dbCmd;
      string              sql;
      StudentNotes        sn;
      IDataManager        mgr = MessageBoard.DataManager;
      string              id;

      // Sorted by the string ID produced by Utils.NewID.
      sql = "select ID from tblStudentNotes where coalesce(IsDeleted,0) = 0 and StudentID = ? order by ID";
      dbCmd = mgr.CreateStatement(sql);
      if (dbCmd != null)
      {
        dbCmd.AddParameterWithInt(studentID);
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          id = dbCmd.ColumnString(0);
          sn = new StudentNotes();
          sn.LoadData(id);
          list.Add(sn);
        }
        dbCmd.Close();
      }
      return list;
    }

    public static List<GroupStudents> ListOfStudentComments()
    {
      List<GroupStudents> list = new List<GroupStudents>(10);
      IDataStatement      dbCmd;
      StringBuilder       sql;
      Student             student;
      int                 studentID;
      int                 classID, lastClassID = -1;
      int                 noteCount;
      string              className;
      GroupStudents       group = null;
      IDataManager        mgr = MessageBoard.DataManager;

      sql = new StringBuilder(300);
      sql.AppendLine("select s.ID, c.ClassName, t.NoteCount, c.ID");
      sql.AppendLine("from tblStudentClasses sc");
      sql.AppendLine("join tblStudent s on sc.StudentID = s.ID");
      sql.AppendLine("join tblClass c on sc.ClassID = c.ID");
      // Students with no undeleted notes have no match in t, so their NoteCount is null.
      sql.AppendLine("left join (select StudentID,count(*) as NoteCount from tblStudentNotes where coalesce(IsDeleted,0) = 0 group by StudentID) t on sc.StudentID = t.StudentID");
      sql.Append("order by c.ClassName, c.ID, s.LastName, s.FirstName");
      dbCmd = mgr.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          studentID = dbCmd.ColumnInt(0);
          className = dbCmd.ColumnString(1);
          noteCount = dbCmd.ColumnInt(2);
          classID = dbCmd.ColumnInt(3);

          student = new Student();
          student.LoadData(studentID);
          student.HasNotes = noteCount > 0;
          // Groups break on class ID rather than name, and ordering by ClassName then c.ID keeps
          // each class's rows together. Rows for classes (Maths,4), (Maths,4), (Maths,9) make two
          // groups, both titled Maths.
          if (classID != lastClassID)
          {
            group = new GroupStudents(className);
            list.Add(group);
            lastClassID = classID;
          }

          group.Items.Add(student);
        }
        dbCmd.Close();
      }
      return list;
    }

    public static List<ListItem> ListOfStudentsWithNotes()
    {
      List<ListItem>      list = new List<ListItem>(20);
      IDataStatement      dbCmd;
      StringBuilder       sql = new StringBuilder(100);
      ListItem            li;
      int                 studentID;
      string              firstName, lastName, prefName, name;
      IDataManager        mgr = MessageBoard.DataManager;

      // distinct collapses a student's many notes into one row. There is no order by clause, so
      // the order is the database's.
      sql.Append("select distinct n.StudentID, s.FirstName, s.LastName, s.PreferredName");
      sql.Append(" from tblStudentNotes n");
      sql.Append(" join tblStudent s on n.StudentID = s.ID");
      sql.Append(" where n.IsDeleted = 0");
      dbCmd = mgr.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          studentID = dbCmd.ColumnInt(0);
          firstName = dbCmd.ColumnString(1);
          lastName = dbCmd.ColumnString(2);
          prefName = dbCmd.ColumnString(3);
          name = Utils.FullAndPreferredName(firstName, prefName, lastName);
          li = new ListItem(studentID, name, false);
          list.Add(li);
        }
        dbCmd.Close();
      }

      return list;
    }

    public static string BuildComments(List<ListItem> list, ExportCommentsMode mode)
    {
      List<StudentNotes>   comments;
      StringBuilder        sb = new StringBuilder(8000);
      string               ls;
      
      // ls is the separator: an HTML line break for email, or the file manager's end-of-line
      // otherwise.
      ls = mode == ExportCommentsMode.eMail ? "<br>" : MessageBoard.FileManager.EOL();

      // Each student adds a separator, the name (bold in email), then a separator. Each note then
      // adds a separator, the full date, ' : ', the note text and another separator.
      foreach (ListItem item in list)
      {
        // Runs one query per student, plus one per note inside ListOfCommentsForStudent.
        comments = ListOfCommentsForStudent(item.ID);
        sb.Append(ls);
        if (mode == ExportCommentsMode.eMail)
          sb.Append("<b>");
        sb.Append(item.Text);
        if (mode == ExportCommentsMode.eMail)
          sb.Append("</b>");
        sb.Append(ls);

        foreach(StudentNotes note in comments)
        {
          sb.Append(ls);
          sb.Append(note.ForDate.formatDateFull());
          sb.Append(" : ");
          // In email mode, line feeds inside the note become <br>, so multi-line notes keep their
          // breaks in HTML.
          if (mode == ExportCommentsMode.eMail)
            sb.Append(note.Note.Replace("\n", "<br>"));
          else
            sb.Append(note.Note);
          sb.Append(ls);
        }
      }
      return sb.ToString();
    }
  }
}
