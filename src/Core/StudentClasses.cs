/*
 * Maps rows of tblStudentClasses, each pairing a student with a class, and builds student lists by
 * class from them. An instance is filled by LoadData or by Import from a sync row, and SaveData
 * then inserts or updates it according to IsNew. Import also handles deletes. The static methods
 * query the table joined with students and classes. ListOfStudentsInClass returns display names
 * for one class, ForStudentsInClass turns that list into an ID string, and ListOfStudentsInClasses
 * groups fully loaded Student objects by class name with a flag for notes.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
  public class StudentClasses : App4ImportObject
  {
    // Properties ---

    public bool IsNew { get; set; }
    /// <summary>
    /// The row key is an int supplied by the caller or by the import row; nothing here generates
    /// it.
    /// </summary>
    public int ID     { set; get; }
    public int StudentID { get; set; }
    public int ClassID   { get; set; }

    public override SyncFlags ImpactedFlags
    {
      get { return SyncFlags.Students; }
    }

    // Methods ---------

    public void LoadData(int forID)
    {
      IDataStatement   dbCmd;
      StringBuilder    sql = new StringBuilder(75);

      sql.Append("select StudentID,ClassID");
      sql.Append("  from tblStudentClasses");
      sql.Append(" where ID = ?");
      // If CreateStatement returns null, the object is left unchanged, including IsNew.
      dbCmd = dataManager.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.AddParameterWithInt(forID);
        dbCmd.Open();
        dbCmd.ReadRow();
        this.IsNew     = false;
        this.ID        = forID;
        StudentID      = dbCmd.ColumnInt(0);
        ClassID        = dbCmd.ColumnInt(1);
        dbCmd.Close();
      }
    }

    public void SaveData()
    {
      IDataStatement   dbCmd;
      StringBuilder    sql = new StringBuilder(75);

      // IsNew picks insert or update; Import sets it from ACTION and LoadData clears it.
      if (this.IsNew)
      {
        sql.Append("insert into tblStudentClasses (");
        sql.Append("  ID, StudentID, ClassID)");
        sql.Append(" values (?, ?, ?)");
      }
      else
      {
        sql.Append("update tblStudentClasses set");
        sql.Append("  StudentID = ?, ClassID = ?");
        sql.Append("  where ID = ?");
      }

      dbCmd = dataManager.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        // Parameters bind by position, so ID goes first for the insert and last for the update's
        // where clause.
        if (this.IsNew)
          dbCmd.AddParameterWithInt(this.ID);

        dbCmd.AddParameterWithInt(StudentID);
        dbCmd.AddParameterWithInt(ClassID);
        
        if (!this.IsNew)
          dbCmd.AddParameterWithInt(this.ID);

        try
        {
          dbCmd.ExecuteNonQuery();
        }
        catch (Exception e)
        {
          // Rethrown as a plain Exception carrying only the original message; the finally block
          // closes the statement either way.
          throw new Exception(e.Message);
        }
        finally
        {
          dbCmd.Close();
        }
        // Reached only after the statement ran, so a later save of the same object takes the
        // update path instead of inserting again.
        IsNew = false;
      }
    }

    // Import/Export

    public override void Import(JObject row)
    {
      string      action;
      int         id;

      action = sanitizeString(row, "ACTION");
      id     = sanitizeInt(row, "ID");

      // ACTION D deletes the row by ID and returns without reading other fields; A inserts and any
      // other value updates.
      if (action == "D")
      {
        dataManager.DeleteRecord(id, "tblStudentClasses");
        return;
      }

      IsNew      = (action == "A");
      this.ID    = id;
      StudentID  = sanitizeInt(row, "StudentID");
      ClassID    = sanitizeInt(row, "ClassID");
      SaveData();
    }

    // Static

    public static List<ListItem> ListOfStudentsInClass(int classID)
    {
      IDataStatement   dbCmd;
      IDataManager     mgr = MessageBoard.DataManager;
      ListItem         item;
      string           sql;
      List<ListItem>   retVal = new List<ListItem>(20);

      // The display name puts a preferred name in brackets between first and last name, so Ann,
      // Annie, Lee gives 'Ann (Annie) Lee' and a null PreferredName gives 'Ann Lee'. Rows are
      // sorted by last name, then first name.
      sql = "select sc.StudentID,s.FirstName || ' ' || case when s.PreferredName is null then '' else ('('||s.PreferredName||') ') end || s.LastName from tblStudentClasses sc join tblStudent s on sc.StudentID = s.ID where sc.ClassID = ? order by s.LastName, s.FirstName";
      dbCmd = mgr.CreateStatement(sql);
      if (dbCmd != null)
      {
        dbCmd.AddParameterWithInt(classID);
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          item = new ListItem();
          item.ID = dbCmd.ColumnInt(0);
          item.Text = dbCmd.ColumnString(1);
          retVal.Add(item);
        }
        dbCmd.Close();
      }
      return retVal;
    }

    public static List<GroupStudents> ListOfStudentsInClasses()
    {
      IDataStatement   dbCmd;
      StringBuilder    sql;
      string           className, lastClassName = "";
      int              noteCount;
      int              studentID;
      GroupStudents    group = null;
      Student          student;
      IDataManager     mgr = MessageBoard.DataManager;
      List<GroupStudents> retVal = new List<GroupStudents>(10);

      sql = new StringBuilder(300);
      sql.Append("select s.ID, c.ClassName, t.NoteCount, c.ID");
      sql.Append(" from tblStudentClasses sc");
      sql.Append(" join tblStudent s on sc.StudentID = s.ID");
      sql.Append(" join tblClass c on sc.ClassID = c.ID");
      // Counts only notes not deleted, treating a null IsDeleted as 0; a student with no such
      // notes has no match in t and gets a null NoteCount.
      sql.Append(" left join (select StudentID,count(*) as NoteCount from tblStudentNotes where coalesce(IsDeleted,0) = 0 group by StudentID) t on sc.StudentID = t.StudentID");
      sql.Append(" order by c.ClassName, s.LastName, s.FirstName;");
      dbCmd = mgr.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          studentID = dbCmd.ColumnInt(0);
          className = dbCmd.ColumnString(1);
          noteCount = dbCmd.ColumnInt(2);

          // Groups break on a change of class name, and the query sorts by ClassName, so rows for
          // Art, Art, Maths make two groups. Classes that share a name fall into one group.
          if (className != lastClassName)
          {
            group = new GroupStudents(className);
            retVal.Add(group);
            lastClassName = className;
          }

          student = new Student();
          // Each row loads its Student with a separate query.
          student.LoadData(studentID);
          student.HasNotes = noteCount > 0;
          group.Items.Add(student);
        }
        dbCmd.Close();
      }
      return retVal;
    }

    public static string ForStudentsInClass(int classID)
    {
      StringBuilder    sb = new StringBuilder(200);
      List<ListItem>   list;

      list = ListOfStudentsInClass(classID);
      foreach (ListItem item in list)
      {
        // IDs come out in the list's surname order, for example '12,5,9'. A class with no students
        // gives an empty string.
        if (sb.Length > 0)
          sb.Append(",");
        sb.Append(item.ID.ToString());
      }

      return sb.ToString();
    }
  }
}
