/*
 * Workload entries are tasks with a due date for one student in one class. They are read from and
 * written to a table named tbl + TableName + Load, so TableName must be set before any database
 * call; AssignmentLoad fixes it to Assignment, giving tblAssignmentLoad. Setting ClassID or
 * CreatorID normally loads the class or creator to fill SubjectName and CreatorName. Import
 * switches those lookups off and saves the server row as it comes. No sync state is kept, so
 * nothing here produces upload rows.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Diagnostics.Contracts;
//
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
	public class Workload : App4ImportObject
	{
		//
		// New schema
		//
		public string TableName { get; set; }
		//
		//
		//
		// Properties
		//
		public bool IsNew { get; set; }
		// 
        public string ID {get; set;}

        public int StudentID { get; set; }
        public string Task { get; set; }
        //
        public string FullDescription{ get; set; }
        //
        public DateTime Due { get; set; }
        public DateTime Started { get; set; }
        public DateTime CreatedOn { get; set; }
        //            
		                  
		private bool _isImporting;
		private int _classID;
		private int _creatorID;
		private string _creatorName;
		private string _subjectName; 
		//
		public bool IsExpanded { get; set; }
		//
		public int ClassID 
        {
			get { return _classID; }
			set
			{
				_classID = value;
				// During import the class lookup is skipped. Nothing here clears _isImporting, so
				// on the same object the ClassID and CreatorID lookups stay off after Import.
				if (_isImporting) return;
				Class aClass = new Class();
				aClass.LoadData(_classID);
				_subjectName = aClass.ClassName;
			}
		}
		public int CreatorID 
        {
			get { return _creatorID; }
			set
			{
				_creatorID = value;
				if (_isImporting) return;
				// Compares against StudentID, so StudentID has to be assigned first; LoadData
				// reads it before CreatorID. A creator equal to the student is named through
				// Student.CreatorName, and anyone else through the staff record.
				if (StudentID == CreatorID)
				{
					_creatorName = Student.CreatorName(StudentID);
				}
				else
				{
					Staff aStaff = new Staff();
					aStaff.LoadData(_creatorID);
					_creatorName = aStaff.FullName;
				}
			}
		}
		//
		//
		// Properties
		//
		//
		public string CreatorName { get { return _creatorName; } }
		public string SubjectName { get { return _subjectName; } }
		//
		// IImportData
		//
		public override SyncFlags ImpactedFlags { get { return SyncFlags.Students; } }
		//
        public string DisplayDue
		{
			get
			{
				// Due is compared with today at midnight. A Due carrying a later time today is
				// neither Today nor overdue, and falls through to the formatted date.
				if (Due == System.DateTime.Today) return Localized.Item("Today");
                if (Due < System.DateTime.Today) return Localized.Item("StudentsVC.Overdue");
                return Due.formatDueWorkload();
			}
		}
		//
		//
		//
		public void LoadData(string forID)
		{
			IDataStatement aStatement;

			var mySQL = new System.Text.StringBuilder(150);

			mySQL.Append("select");
			mySQL.Append("    StudentID,ClassID,Task,FullDescription,");
			mySQL.Append("    Due,Started,CreatorID,CreatedOn");
			// TableName is concatenated into the SQL, while the ID is bound as a parameter.
			// ClassID and CreatorID are then assigned through their setters, so their lookups run.
			mySQL.Append("  from tbl" + TableName + "Load");
			mySQL.Append(" where ID = ?");

			aStatement = dataManager.CreateStatement(mySQL.ToString());
			if (aStatement != null)
			{
				aStatement.AddParameterWithString(forID);
				aStatement.Open();
				aStatement.ReadRow();
				IsNew = false;
				//
				this.ID = forID;
                this.StudentID = aStatement.ColumnInt(0);
                this.ClassID = aStatement.ColumnInt(1);
                this.Task = aStatement.ColumnString(2);
                this.FullDescription = aStatement.ColumnString(3);
				//
				this.Due = aStatement.ColumnDateTime(4);
				this.Started = aStatement.ColumnDateTime(5);
				//
				this.CreatorID = aStatement.ColumnInt(6);
				this.CreatedOn = aStatement.ColumnDateTime(7);
				aStatement.Close();
			}
		}
		/// <summary>
		/// A fresh ID is assigned and the row is inserted under it.
		/// </summary>
		public void SaveNew() {
			this.ID = Utils.NewID();
			this.IsNew = true;
			SaveData();
		}
		/// <summary>
		/// The insert binds ID first and the update binds it last, with the same eight values in
		/// the same order between them. IsNew is cleared only after a successful execute, because a
		/// failure is rethrown before that point.
		/// </summary>
		public void SaveData()
		{
			IDataStatement aStatement;

			var mySQL = new System.Text.StringBuilder(300);

			if (IsNew)
			{
				mySQL.Append("insert into tbl" + TableName + "Load (");
				mySQL.Append("  ID, ClassID,StudentID,Task,FullDescription,");
				mySQL.Append("  Due,Started,CreatorID,CreatedOn)");
				mySQL.Append(" values (?, ?,?,?,?, ?,?,?,?)");
			}
			else
			{
				mySQL.Append("update tbl" + TableName + "Load set");
				mySQL.Append("  ClassID = ?,StudentID = ?,Task = ?,FullDescription = ?,");
				mySQL.Append("  Due = ?,Started = ?,CreatorID = ?,CreatedOn = ?");
				mySQL.Append("  where ID = ?");
			}

			aStatement = dataManager.CreateStatement(mySQL.ToString());
			if (aStatement != null)
			{
				if (IsNew) aStatement.AddParameterWithString(ID);
				//
				aStatement.AddParameterWithInt(ClassID);
				aStatement.AddParameterWithInt(StudentID);
				aStatement.AddParameterWithString(Task);
				aStatement.AddParameterWithString(FullDescription);
				//
				aStatement.AddParameterWithDate(Due);
				aStatement.AddParameterWithDateTime(Started);
				//
				aStatement.AddParameterWithInt(CreatorID);
				aStatement.AddParameterWithDateTime(CreatedOn);
				//
				if (!IsNew) aStatement.AddParameterWithString(ID);

				try
				{
					aStatement.ExecuteNonQuery();
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					aStatement.Close();
				}
				//
				IsNew = false;
			}
		}
		//
		// IImportData
		//
		public override void Import(JObject row)
		{
			var ACTION = sanitizeString(row, "ACTION");
			var ID = sanitizeString(row, "ID");
			//
			if (ACTION == "D")
			{
				// Deletion targets the same table built from TableName.
				dataManager.DeleteRecord(ID, "tbl" + TableName + "Load");
				return;
			}
			// 
			_isImporting = true;
			//
			IsNew = (ACTION == "A");
            //
            this.ID = ID;
            //
            this.ClassID = sanitizeInt(row, "ClassID");
            // _isImporting was set just above, before ClassID and CreatorID, so their setters skip
            // the class and staff lookups along with the StudentID comparison.
            this.StudentID = sanitizeInt(row, "StudentID");
            //
            this.Task = sanitizeString(row, "Task");
            this.FullDescription = sanitizeString(row, "FullDescription"); 
            //
            this.Due = sanitizeDateTime(row, "Due");
            this.Started = sanitizeDateTime(row, "Started");
			//
			this.CreatorID = sanitizeInt(row, "CreatorID");
			this.CreatedOn = sanitizeDateTime(row, "CreatedOn");
            //
            SaveData();
        }
	}
	public class AssignmentLoad : Workload 
	{
		public AssignmentLoad()
		{
			// Fixes TableName so that every query targets tblAssignmentLoad.
			TableName = "Assignment";
		}
	}
}
