/*
 * Builds two staff lists: teachers who have timetabled classes and every other staff member.
 * ListOfTeachers reads each teacher's subjects from the timetable and creates one Teacher per
 * staff member, named by Staff.NameForParent. It then passes that list to ListOfOtherTeachers,
 * which fetches the remaining staff by excluding those IDs. A Teacher's fields are set only
 * through the constructor, and Subjects starts empty.
 */
using System.Data.SQLite;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
  public class Teacher : App4UserObject
  {
    public Teacher(int teacherID, string name)
    {
      ID = teacherID;
      Name = name;
      Subjects = new List<string>(3);
    }

    public int ID
    {
      private set;
      get;
    }

    public string Name
    {
      private set;
      get;
    }
    public List<string> Subjects
    {
      private set;
      get;
    }

    /// <summary>
    /// Returns two lists: index 0 holds teachers with classes and their subjects, index 1 the
    /// remaining staff.
    /// </summary>
    public static List<List<Teacher>> ListOfTeachers()
    {
      List<Teacher>   list;
      StringBuilder   sql;
      IDataStatement  dbCmd;
      Staff           staff;
      int             staffID, lastStaffID;
      string          subject;
      Teacher         teacher = null;
      IDataManager    mgr = MessageBoard.DataManager;
      List<List<Teacher>> retVal = new List<List<Teacher>>(2);

      list = new List<Teacher>(16);
      sql = new StringBuilder(80);
      sql.Append("select distinct c.TeacherID, tt.Subject");
      sql.Append(" from tblTimetable tt");
      sql.Append(" join tblClass c on tt.ClassID = c.ID");
      sql.Append(" join tblStaff s on c.TeacherID = s.ID");
      // distinct gives one row per teacher and subject, and ordering by name then TeacherID keeps
      // a teacher's rows adjacent. Rows (7,Art), (7,Music), (3,Maths) give teacher 7 with Art and
      // Music, then teacher 3 with Maths.
      sql.Append(" order by s.LastName,s.FirstName,c.TeacherID, tt.Subject");
      dbCmd = mgr.CreateStatement(sql.ToString());
      // Starting value, so the first row opens a new Teacher.
      lastStaffID = -999;
      if (dbCmd != null)
      {
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          staffID = dbCmd.ColumnInt(0);
          subject = dbCmd.ColumnString(1);
          if (staffID != lastStaffID)
          {
            staff = new Staff();
            staff.LoadData(staffID);
            teacher = new Teacher(staffID, staff.NameForParent);
            list.Add(teacher);
            lastStaffID = staffID;
          }
          teacher.Subjects.Add(subject);
        }
        dbCmd.Close();
      }

      retVal.Add(list);
      retVal.Add(ListOfOtherTeachers(list));

      return retVal;
    }

    private static List<Teacher> ListOfOtherTeachers(List<Teacher> excluded)
    {
      List<Teacher>   list;
      StringBuilder   sql;
      IDataStatement  dbCmd;
      Staff           staff;
      StringBuilder   sb = new StringBuilder(500);
      IDataManager    mgr = MessageBoard.DataManager;
      int             staffID;
      Teacher         teacher;

      // Builds a comma list of the excluded IDs, so teachers 7 and 3 give '7,3' and the clause
      // where ID not in (7,3).
      foreach (Teacher item in excluded)
      {
        if (sb.Length > 0)
          sb.Append(",");
        sb.Append(item.ID.ToString());
      }
      list = new List<Teacher>(16);
      sql = new StringBuilder(150);
      sql.Append("select ID");
      sql.Append("  from tblStaff");
      // The int IDs are formatted into the SQL text rather than bound as parameters.
      sql.AppendFormat("  where ID not in ({0})", sb);
      sql.Append("  order by LastName,FirstName");
      dbCmd = mgr.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.Open();
        while (dbCmd.ReadRow())
        {
          staffID = dbCmd.ColumnInt(0);
          staff = new Staff();
          staff.LoadData(staffID);
          teacher = new Teacher(staffID, staff.NameForParent);
          list.Add(teacher);
        }
        dbCmd.Close();
      }
      return list;
    }

  }
}
