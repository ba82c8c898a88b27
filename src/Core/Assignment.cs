/*
 * Assignment records live in tblAssignment, and each student's progress on them lives in
 * tblAssignmentStatus; this class creates, loads, saves, groups and synchronises them. LoadNew or
 * LoadData fill the fields, and SaveData writes them back as an insert or an update depending on
 * IsNew. The InSync value decides whether AllDataForUpload picks a row up and which ACTION JSONRow
 * reports for it. Import applies a server row: it rebuilds the status rows through SaveStats and
 * then saves with the sync state set to OK. The static list methods fetch IDs and keys in one
 * query, load each assignment, and place consecutive rows that share a key into one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
//
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
	public class Assignment : _Task, IExportData
	{
		//
		// IImportData
		//
		public override SyncFlags ImpactedFlags { get { return SyncFlags.Assignments; } }
		//
		public string Status 
		{ 
			// When IsCompleted is true the completion date is shown, even if Started is also set.
			// Otherwise a Started value other than DateTime.MinValue is shown. MinValue is the
			// value LoadNew uses for "not started", and in that case the property returns null.
			get 
			{ 
                if (IsCompleted)
                {
                 	return string.Format("{0}: {1}", Localized.Item("Completed"), Completed.formatDateDue());
                }
                if (Started != System.DateTime.MinValue)
                {
                 	return string.Format("{0}: {1}", Localized.Item("Started"), Started.formatDateDue());
                }
                return null;
            }
        }
        //
        private string StartedStudents { get; set; }
        /// <summary>
        /// CompletedStudents and StartedStudents above hold comma-separated student IDs. Only
        /// Import fills them, and SaveStats reads them.
        /// </summary>
        private string CompletedStudents { get; set; }
        //
        public int StartedPct { get; private set; }
        /// <summary>
        /// These two percentages are set only by CalculateAssignmentStats. They stay at zero until
        /// it runs.
        /// </summary>
        public int CompletedPct { get; private set; }
        //
        public void LoadNew()
		{
            System.DateTime aDue;

            // The default due date is the next weekday. Friday adds three days and Saturday adds
            // two, both landing on Monday. Every other day adds one, so Thursday gives Friday and
            // Sunday gives Monday.
            switch (System.DateTime.Today.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    aDue = System.DateTime.Today.AddDays(3);
                    break;

                case DayOfWeek.Saturday:
                    aDue = System.DateTime.Today.AddDays(2);
                    break;

                default:
                    aDue = System.DateTime.Today.AddDays(1);
                    break;
            }
            //
            IsNew = true;
            //
            this.ID = Utils.NewID();
            this.IsDeleted = false;
            this.Task = null;
            this.FullDescription = null;
            this.Resources = null;
            this.Due = aDue;
            // DateTime.MinValue marks Started and Completed as not yet set, and the Status
            // property depends on that value.
            this.Started = System.DateTime.MinValue;
            this.Completed = System.DateTime.MinValue;
			//
			this.CreatorID = MessageBoard.CurrentUser.UserID;
			this.CreatedOn = System.DateTime.Now;

			this.ClassID = 0;
			//
			this.InSync = SyncState.New;
			//
			this.ForStudents = null;
			//
			SaveState();
		}
        /// <summary>
        /// Reads one row by ID, taking columns by position, so their order must match the select
        /// list. If the row is flagged deleted, only ID and IsDeleted are refreshed. The other
        /// fields keep whatever values the object already held.
        /// </summary>
        public void LoadData(string forID)
        {
            IDataStatement aStatement;

            System.Text.StringBuilder mySQL = new System.Text.StringBuilder(120);

            mySQL.Append("select");
            mySQL.Append("    IsDeleted,Task,FullDescription,Resources,Due,Started,Completed,");
            mySQL.Append("    CreatorID,CreatedOn,ClassID,InSync,");
            mySQL.Append("ForStudents");
            mySQL.Append("  from tblAssignment");
            mySQL.Append(" where ID = ?");

            aStatement = dataManager.CreateStatement(mySQL.ToString());
            if (aStatement != null)
            {
                aStatement.AddParameterWithString(forID);
                aStatement.Open();
                aStatement.ReadRow();

                IsNew = false;

                this.ID = forID;
                this.IsDeleted = aStatement.ColumnBool(0);

                if (!IsDeleted)
                {
                    this.Task = aStatement.ColumnString(1);
                    this.FullDescription = aStatement.ColumnString(2);
                    this.Resources = aStatement.ColumnString(3);
                    this.Due = aStatement.ColumnDateTime(4);
                    this.Started = aStatement.ColumnDateTime(5);
                    this.Completed = aStatement.ColumnDateTime(6);
                    //
                    this.CreatorID = aStatement.ColumnInt(7);
                    this.CreatedOn = aStatement.ColumnDateTime(8);
                    //
                    this.ClassID = aStatement.ColumnInt(9);
                    this.InSync = (SyncState)aStatement.ColumnInt(10);
                    //
                    this.ForStudents = aStatement.ColumnString(11);
                }

                aStatement.Close();
                //
                SaveState();
            }
        }
        public override void SaveData()
        {
            SaveData(SyncState.Required);
        }
        /// <summary>
        /// Builds an insert when IsNew is true and an update otherwise. Parameters are positional:
        /// the ID goes first for the insert and last for the update. The eleven shared values are
        /// bound in the same order in both statements.
        /// </summary>
        private void SaveData(SyncState syncState)
		{
			IDataStatement aStatement;

			System.Text.StringBuilder mySQL = new System.Text.StringBuilder(920);

			// A row still in the New state keeps it, so JSONRow goes on reporting it as an add.
			// Any other row takes the requested state: Required for local edits and OK for
			// imports.
			if (InSync != SyncState.New) InSync = syncState;

			if (IsNew)
			{
				mySQL.Append("insert into tblAssignment (");
				mySQL.Append("  ID, Task,FullDescription,Resources,");
				mySQL.Append("  Due,Started,Completed,CreatorID,CreatedOn,");
                mySQL.Append("  ClassID,");
                mySQL.Append("ForStudents,");
				mySQL.Append("IsDeleted,InSync)");
				// IsDeleted is written as a literal 0, so a freshly inserted row is never stored
				// as deleted.
				mySQL.Append(" values (?, ?,?,?, ?,?,?,?,?, ?, ?, 0,?)");
			}
			else
			{
				mySQL.Append("update tblAssignment set");
				mySQL.Append("  Task = ?,FullDescription = ?,Resources = ?,");
				mySQL.Append("  Due = ?,Started = ?,Completed = ?,CreatorID = ?,CreatedOn = ?,");
                mySQL.Append("  ClassID = ?,");
                mySQL.Append("ForStudents = ?,");
				mySQL.Append("InSync = ?");
				mySQL.Append("  where ID = ?");
			}
			aStatement = dataManager.CreateStatement(mySQL.ToString());
			if (aStatement != null)
			{
				if (IsNew) aStatement.AddParameterWithString(ID);
               aStatement.AddParameterWithString(Task);
                aStatement.AddParameterWithString(FullDescription);
                aStatement.AddParameterWithString(Resources);
                aStatement.AddParameterWithDate(Due);
                aStatement.AddParameterWithDateTime(Started);
                aStatement.AddParameterWithDateTime(Completed);
                //
                aStatement.AddParameterWithInt(CreatorID);
                aStatement.AddParameterWithDateTime(CreatedOn);
                //
                aStatement.AddParameterWithInt(ClassID);
				aStatement.AddParameterWithString(ForStudents);
				aStatement.AddParameterWithInt((int)InSync);
				//
				if (!IsNew) aStatement.AddParameterWithString(ID);

				try
				{
					aStatement.ExecuteNonQuery();
                }
				catch (Exception e) 
				{
					// A database failure surfaces as a plain Exception carrying the original
					// message, and the finally block still closes the statement. IsNew and
					// SaveState are skipped on failure, so a failed insert is attempted again as
					// an insert on the next save.
					throw new Exception(e.Message);
				}
				finally
				{
					aStatement.Close();
				}
				//
				IsNew = false;
				//
				SaveState();
            }
		}
        /// <summary>
        /// Passes this ID and the table name to the data manager. The object's own fields,
        /// including IsDeleted, are left unchanged.
        /// </summary>
        public void Delete()
        {
			dataManager.DisableRecord(ID, "tblAssignment");
		}
        //
        public void CalculateAssignmentStats()
        {
            IDataStatement aStatement;

            // Counts this assignment's status rows and sums their Started and Complete flags. The
            // group by on a single AssignmentID yields at most one row.
            string sql = "select count(AssignmentID), sum(Started), sum(Complete) from tblAssignmentStatus where AssignmentID = ? group by AssignmentID";

            aStatement = dataManager.CreateStatement(sql);
            if (aStatement != null)
            {
                aStatement.AddParameterWithString(ID);
                aStatement.Open();
                aStatement.ReadRow();

                int aCount = aStatement.ColumnInt(0);
                float started = aStatement.ColumnFloat(1);
                float completed = aStatement.ColumnFloat(2);

                // Each sum is divided by the row count, with the count raised to at least 1 so it
                // never divides by zero, then truncated to an int. Example: 2 of 3 students
                // started gives 2/3*100 = 66.67, stored as 66.
                StartedPct = (int)((started / Math.Max(aCount, 1)) * 100);
                CompletedPct = (int)((completed / Math.Max(aCount, 1)) * 100);

                aStatement.Close();
            }

        }
        //
        public static List<TaskStats> DetailedStats(string forID)
        {
            List<TaskStats> stats = new List<TaskStats>(20);

            IDataStatement aStatement;

            // Lists started students first, then completed ones, then orders by surname and first
            // name. One TaskStats is built per status row.
            string sql = "select s.FirstName,s.LastName,s.PreferredName, h.Started,h.Complete from tblAssignmentStatus h join tblStudent s on h.StudentID = s.ID where AssignmentID = ? order by started desc,complete desc, s.LastName,s.FirstName";

            aStatement = MessageBoard.DataManager.CreateStatement(sql);
            if (aStatement != null)
            {
                aStatement.AddParameterWithString(forID);
                aStatement.Open();
               
                string forename, surname, preferred;
                bool started, completed;
                TaskStats aTask;
                while (aStatement.ReadRow())
                {
                    forename = aStatement.ColumnString(0);
                    surname = aStatement.ColumnString(1);
                    preferred = aStatement.ColumnString(2);
                    started = aStatement.ColumnBool(3);
                    completed = aStatement.ColumnBool(4);
                    //
                    aTask = new TaskStats(forename, surname, preferred, started, completed);

                    stats.Add(aTask);
                }

                aStatement.Close();
            }

            return stats;
        }
        //
        private string AssignmentStats()
        {
            return "";
        }
        //
        private List<object> DetailedStats()
        {
            return new List<object>(10);
        }
        //
        public static List<GroupAssignments> ClassAssignments()
        {
            // Uses the class name as the text key, ordered by class and then by due date, newest
            // first. coalesce makes a null IsDeleted count as not deleted.
            return AssignmentsList("select h.ID, c.ClassName from tblAssignment h join tblClass c on h.ClassID=c.ID where coalesce(h.IsDeleted, 0) = 0 order by h.ClassID, h.Due desc", false);
        }
        public static List<GroupAssignments> DueAssignments()
        {
            // Groups by due date, newest first. Rows on the same calendar date share a group
            // because the key is the date passed through formatAnsiDate.
            return AssignmentsList("select ID, Due from tblAssignment where coalesce(IsDeleted, 0) = 0 order by Due DESC");
        }
        public static List<GroupAssignments> StudentAssignments()
        {
            // An assignment matches a student when ',' + ForStudents + ',' contains ',' + the
            // student ID + ','. For ForStudents '3,14', student 14 matches '%,14,%' but student 1
            // does not. The key ends with '~' and the student ID, so two students with the same
            // name get separate groups. An assignment set for several students appears under each
            // of them.
            return AssignmentsList("select h.ID, upper(s.LastName)||', '||s.FirstName||'~'||s.ID from tblStudent s join tblAssignment h on like('%,'||s.ID||',%',','||h.ForStudents||',')>0 where coalesce(IsDeleted, 0) = 0 order by s.LastName, s.FirstName, s.ID, h.Due DESC", false);
        }
        /// <summary>
        /// Column 0 must be an assignment ID, and column 1 either a date (when forDueKey is true)
        /// or a text key. A new group starts only when the key differs from the previous row's key,
        /// so the query must order equal keys next to each other. Each row also costs one more
        /// LoadData query.
        /// </summary>
        private static List<GroupAssignments> AssignmentsList(string SQL, bool forDueKey = true)
        {
            IDataManager aManager = MessageBoard.DataManager;

            List<GroupAssignments> items = new List<GroupAssignments>(8);

            GroupAssignments group = null;

            DateTime aDue = System.DateTime.MinValue;
            string lastKey = "";

            IDataStatement aStatement = aManager.CreateStatement(SQL);
            if (aStatement != null)
            {
                aStatement.Open();
                while (aStatement.ReadRow())
                {
                    string id = aStatement.ColumnString(0);
                    string key;
                    if (forDueKey)
                    {
                        aDue = aStatement.ColumnDateTime(1);
                        key = aDue.formatAnsiDate();
                    }
                    else
                    {
                        key = aStatement.ColumnString(1);
                    }
                 
                    var anAssignment = new Assignment();
                    anAssignment.LoadData(id);
                    //
                    if (key != lastKey)
                    {
                        if (forDueKey)
                        {
                            // Date groups are built from the DateTime itself, and text groups from
                            // the key string.
                            group = new GroupAssignments(aDue);
                        }
                        else
                        {
                            group = new GroupAssignments(key);
                        }
                        items.Add(group);
                    }
                    group.Items.Add(anAssignment);
                    //
                    lastKey = key;
                }

                aStatement.Close();
            }
            return items;
        }
        //
		//
		// IImportData
		//
		public override void Import(JObject row)
        {
            // ACTION D removes the local row and stops. ACTION A inserts through IsNew, and any
            // other action updates.
            var ACTION = sanitizeString(row, "ACTION");
            var ID = sanitizeString(row, "ID");

            if (ACTION == "D")
            {
                dataManager.DeleteRecord(ID, "tblAssignment");
                return;
            }

            //
            IsNew = (ACTION == "A");
            //
            this.ID = ID;
            this.IsDeleted = sanitizeBool(row, "IsDeleted");
            this.Task = sanitizeString(row, "Task");
            this.FullDescription = sanitizeString(row, "FullDescription");
            this.Resources = sanitizeString(row, "Resources");
            this.Due = sanitizeDateTime(row, "Due");
            this.Started = sanitizeDateTime(row, "Started");
            this.Completed = sanitizeDateTime(row, "Completed");
            //
            this.CreatorID = sanitizeInt(row, "CreatorID");
            this.CreatedOn = sanitizeDateTime(row, "CreatedOn");
            //
            this.ClassID = sanitizeInt(row, "ClassID");
            this.ForStudents = sanitizeString(row, "ForStudents");
            //
            this.ForStudents = sanitizeString(row, "ForStudents");
            //
            this.StartedStudents = sanitizeString(row, "StartedStudents");
            // StartedStudents and CompletedStudents arrive only with imported rows and drive
            // SaveStats. InSync is then set to OK before saving, so SaveData, which never replaces
            // New, stores the imported row as OK whatever state this object held before.
            this.CompletedStudents = sanitizeString(row, "CompletedStudents");
            //
            SaveStats();
            //
            InSync = SyncState.OK;
            //
            SaveData(SyncState.OK);
		}
		/// <summary>
		/// Loads every assignment whose InSync column is not 1, including deleted ones, which
		/// JSONRow turns into D actions.
		/// </summary>
		public static List<IExportData> AllDataForUpload()
		{
			List<IExportData> items = new List<IExportData>(4);

			var aManager = MessageBoard.DataManager;

			IDataStatement aStatement;

			string aID;

			var sql = string.Format("select ID from tblAssignment where InSync != 1");

			aStatement = aManager.CreateStatement(sql);
			if (aStatement != null)
			{
				aStatement.Open();

				while (aStatement.ReadRow())
				{
					aID = aStatement.ColumnString(0);
					//
					var anAssignment = new Assignment();
					anAssignment.LoadData(aID);
					//
					items.Add(anAssignment);
				}

				aStatement.Close();
			}
			return items;
		}
		/// <summary>
		/// A deleted row is sent with only ACTION D and its ID. Otherwise ACTION is A while InSync
		/// is New and U after that, and the field values are added.
		/// </summary>
		public Dictionary<string, object> JSONRow()
		{
			Dictionary<string, object> jsonItem = new Dictionary<string, object>(17);

			string ACTION;
			if (IsDeleted)
			{
				ACTION = "D";
			}
			else
			{
				if (InSync == SyncState.New)
				{
					ACTION = "A";
				}
				else
				{
					ACTION = "U";
				}
				//
				jsonItem.Add("IsDeleted", IsDeleted);
                jsonItem.Add("Task", Task);
                jsonItem.Add("FullDescription", FullDescription);
                jsonItem.Add("Resources", Resources);
                jsonItem.Add("Due", Due.formatAnsiDate());
                jsonItem.Add("Started", nullifyDateTime(Started));
                jsonItem.Add("Completed", nullifyDateTime(Completed));
				//
				jsonItem.Add("CreatorID", CreatorID);
				jsonItem.Add("CreatedOn", CreatedOn.formatAnsiDateTime());
				//
				jsonItem.Add("ClassID", ClassID);
				jsonItem.Add("ForStudents", ForStudents);
			}
			jsonItem.Add("ACTION", ACTION);
			jsonItem.Add("ID", ID);

			return jsonItem;
        }
        //
        public void SaveStats()
        {
            //
            var sql = "delete from tblAssignmentStatus where AssignmentID = ?";
            // Status rows are rebuilt from scratch. All existing rows for this assignment are
            // deleted, one row with both flags at 0 is inserted for each ID in ForStudents, and
            // the IDs listed in StartedStudents and CompletedStudents then get their flag set to
            // 1.
            ExecuteStatus(sql, null);
            //
            string[] students = ForStudents.Split(',');
            foreach (string studentID in students)
            {
                sql = "insert into tblAssignmentStatus(AssignmentID, StudentID, Started, Complete) values (?,?, 0, 0)";
                ExecuteStatus(sql, studentID);
            }
            //
            if (StartedStudents.IsSomething())
            {
                foreach (string studentID in students)
                {
                    // The ID list is written into the SQL text rather than bound, so it first goes
                    // through SafeIDList. The only bound value is the assignment ID.
                    sql = string.Format("update tblAssignmentStatus set Started = 1 where AssignmentID = ? AND StudentID in ({0})", SafeIDList(StartedStudents));
                    ExecuteStatus(sql, null);
                }
            }
            if (CompletedStudents.IsSomething())
            {
                foreach (string studentID in students)
                {
                    sql = string.Format("update tblAssignmentStatus set Complete = 1 where AssignmentID = ? AND StudentID in ({0})", SafeIDList(CompletedStudents));
                    ExecuteStatus(sql, null);
                }
            }
        }
        //
        private void ExecuteStatus(string sql, string studentID)
        {
            // The assignment ID always binds the first placeholder, and a non-null studentID binds
            // the second, converted with Utils.ToInt. Any SQL passed here must therefore start its
            // placeholders with AssignmentID, and callers pass null when there is no student
            // placeholder.
            IDataStatement aStatement = dataManager.CreateStatement(sql);
            if (aStatement != null)
            {
                aStatement.AddParameterWithString(ID);
                if (studentID != null) aStatement.AddParameterWithInt(Utils.ToInt(studentID));
                aStatement.ExecuteNonQuery();
                aStatement.Close();
            }
        }
        private static string SafeIDList(string ids)
        {
            // Each comma-separated piece is converted with Utils.ToInt and the pieces are
            // rejoined, so the IN list holds only integers. For example, '12,7' comes back as
            // '12,7'.
            return string.Join(",", ids.Split(',').Select(s => Utils.ToInt(s)));
        }
	}
}
