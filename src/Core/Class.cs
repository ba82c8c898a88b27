/*
 * Represents a class row in tblClass with an integer ID and supplies lists of classes. Import
 * applies server rows by deleting the local record or by saving it through SaveData, which inserts
 * or updates depending on IsNew. The static methods query the database on their own: two return
 * classes that have at least one tblStudentClasses row, one loads every class, and
 * SubjectListForToday joins tblTimeTable for the current day in the cycle.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanvoza.Core
{
	public class Class : App4ImportObject
	{
		public bool IsNew { get; set; }
        public int ID { get; set; }
        public bool IsDeleted { get; set; }
        public string ClassCode { get; set; }
        public string ClassName { get; set; }

		/// <summary>
		/// An imported class change reports the Timetable, Homework, Assignments, Students and
		/// LessonPlan areas as affected.
		/// </summary>
		public override SyncFlags ImpactedFlags
		{
			get {
				SyncFlags flags = SyncFlags.Timetable | SyncFlags.Homework | SyncFlags.Assignments;

				flags = flags | SyncFlags.Students | SyncFlags.LessonPlan;
				return flags;
			}
		}

		/// <summary>
		/// Columns are read by position in select order; IsNew is cleared so that the next save
		/// updates this row.
		/// </summary>
		public void LoadData(int forID)
		{
			IDataStatement statement;

			StringBuilder sb = new StringBuilder(50);
			sb.Append("select IsDeleted,");
			sb.Append("ClassCode,ClassName");
			sb.Append("  from tblClass");
			sb.Append(" where ID = ?");
			statement = dataManager.CreateStatement(sb.ToString());
			if (statement != null)
			{
				statement.AddParameterWithInt(forID);
				statement.Open();
				statement.ReadRow();
				IsNew = false;
				ID = forID;
				IsDeleted = statement.ColumnBool(0);
				ClassCode = statement.ColumnString(1);
				ClassName = statement.ColumnString(2);
				statement.Close();
			}
		}

		public void SaveData()
		{
			IDataStatement statement;

			StringBuilder sb = new StringBuilder(80);
			// The insert and the update both write IsDeleted, so a class deleted on the server
			// leaves the lists.
			if (IsNew)
			{
				sb.Append("insert into tblClass (ID, IsDeleted,");
				sb.Append("ClassCode,ClassName)");
				sb.Append(" values (?, ?, ?,?)");
			}
			else
			{
				sb.Append("update tblClass set ");
				sb.Append("ClassCode = ?,ClassName = ?,IsDeleted = ?");
				sb.Append("  where ID = ?");
			}
			statement = dataManager.CreateStatement(sb.ToString());
			if (statement != null)
			{
				// Binding order differs between the two statements: the insert takes ID and
				// IsDeleted first, while the update takes ClassCode, ClassName and IsDeleted, then
				// ID for its where clause.
				if (IsNew)
				{
					statement.AddParameterWithInt(ID);
					statement.AddParameterWithBool(IsDeleted);
				}
				statement.AddParameterWithString(ClassCode);
				statement.AddParameterWithString(ClassName);
				if (!IsNew)
				{
					statement.AddParameterWithBool(IsDeleted);
					statement.AddParameterWithInt(ID);
				}
				// With no catch here, a failed write propagates after Close runs, and IsNew keeps
				// its value.
				try { statement.ExecuteNonQuery(); }
				finally { statement.Close(); }
				IsNew = false;
			}
		}

		public override void Import(JObject row)
		{
			string action;
			int id;

			action = sanitizeString(row, "ACTION");
			// ID is read as an int here, unlike the string IDs of the calendar and behaviour
			// tables.
			id = sanitizeInt(row, "ID");
			if (action == "D")
			{
				dataManager.DeleteRecord(id, "tblClass");
				return;
			}
			IsNew = action == "A";
			ID = id;
			ClassCode = sanitizeString(row, "ClassCode");
			ClassName = sanitizeString(row, "ClassName");
			IsDeleted = sanitizeBool(row, "IsDeleted");
			// Any exception from SaveData is discarded, so Import returns normally whether or not
			// the row was written.
			try { SaveData();
			} catch { }
		}

        /// <summary>
        /// Only non-deleted classes with at least one tblStudentClasses row are returned, ordered
        /// by name and then ID.
        /// </summary>
        public static List<ListItem> SubjectList() {
            IDataStatement statement;
            string sql;
            IDataManager dm = MessageBoard.DataManager;
            ListItem item;
            List<ListItem> list = new List<ListItem>(20);

            sql = "select ID,ClassName from tblClass where IsDeleted = 0 and ID in " +
                            "(select distinct ClassID from tblStudentClasses) order by ClassName,ID";
            statement = dm.CreateStatement(sql);
            if( statement != null ) {
                statement.Open();
                while( statement.ReadRow() ) {
                    item = new ListItem();
                    item.ID = statement.ColumnInt(0);
                    item.Text = statement.ColumnString(1);
                    list.Add(item);
                }
                statement.Close();
            }
            return list;
        }

        /// <summary>
        /// Runs the same query as SubjectList, but builds each item with the ListItem(int, string,
        /// bool) constructor, passing false.
        /// </summary>
        public static List<ListItem> AllSubjects() {
            IDataStatement statement;
            string sql;
            IDataManager dm = MessageBoard.DataManager;
            int ID;
            string name;
            ListItem item;

            List<ListItem> list = new List<ListItem>(20);

            sql = "select ID,ClassName from tblClass where IsDeleted = 0 and ID in " +
                            "(select distinct ClassID from tblStudentClasses) order by ClassName,ID";
            statement = dm.CreateStatement(sql);
            if( statement != null ) {
                statement.Open();
                while( statement.ReadRow() ) {
                    ID = statement.ColumnInt(0);
                    name = statement.ColumnString(1);
                    item = new ListItem(ID,name,false);
                    list.Add(item);
                }
                statement.Close();
            }
            return list;
        }

        /// <summary>
        /// There is no IsDeleted filter, so deleted classes are included; each row is loaded with
        /// its own LoadData query.
        /// </summary>
        public static List<Class> AllClasses() {
            IDataManager dm = MessageBoard.DataManager;
            IDataStatement statement;
            Class instance;
            List<Class> list = new List<Class>(32);

            statement = dm.CreateStatement("select ID from tblClass");
            statement.Open();
            while( statement.ReadRow() ) {
                instance = new Class();
                instance.LoadData(statement.ColumnInt(0));
                list.Add(instance);
            }
            statement.Close();
            return list;
        }

        public static List<ListItem> SubjectListForToday() {
            ListItem item;
            double periodNo;
            int intPeriodNo, startTime, classID, dayInCycle;
            string className;
            StringBuilder displayValue;
            IDataStatement statement;
            StringBuilder sb = new StringBuilder(150);
            IDataManager dm = MessageBoard.DataManager;
            ILocalize localize = MessageBoard.Localized;

            List<ListItem> list = new List<ListItem>(20);
            dayInCycle = TimeTable.DayInCycle(MessageBoard.CurrentDate);
            // A day number of 0 or less yields an empty list without any query being run.
            if( dayInCycle > 0 ) {
                sb.Append("select t.PeriodNo,t.StartTime,t.ClassID,c.ClassName");
                sb.Append("  from tblTimeTable t");
                sb.Append("  join tblClass c on t.ClassID = c.ID");
                sb.Append(" where t.DayNo = ?");
                sb.Append(" order by t.StartTime");

                statement = dm.CreateStatement(sb.ToString());
                if( statement != null ) {
                    statement.AddParameterWithInt(dayInCycle);
                    statement.Open();
                    while( statement.ReadRow() ) {
                        displayValue = new StringBuilder(100);
                        // PeriodNo is read as a float and floored, so 2.5 becomes 2. A period of 0
                        // or less is left out of the label, giving ClassName (time) instead of
                        // ClassName (Period 2 - time).
                        periodNo = Math.Floor(statement.ColumnFloat(0));
                        startTime = statement.ColumnInt(1);
                        classID = statement.ColumnInt(2);
                        className = statement.ColumnString(3);

                        intPeriodNo = (int)periodNo;
                        displayValue.Append(className);

                        displayValue.Append(" (");
                        if( periodNo > 0 ) {
                            displayValue.Append( string.Format("{0} {1} - ",localize.Item("Period"),intPeriodNo) );
                        }
                        displayValue.Append(startTime.formatTime(true));
                        displayValue.Append(")");

                        item = new ListItem();
                        item.ID = classID;
                        item.Text = displayValue.ToString();
                        // Value holds the raw StartTime, and the rows arrive in start-time order.
                        item.Value = startTime;

                        list.Add(item);
                    }
                    statement.Close();
                }
            }
            return list;
        }
	}
}
