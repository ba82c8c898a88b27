/*
 * Behaviour records are stored in tblBehaviour and synchronised in both directions. Each holds a
 * comment, an optional icon and a negative flag, and is attached to one or more students. LoadNew
 * or LoadData fill the object, SaveState snapshots the editable fields that Restore and IsDirty
 * use, and SaveData inserts or updates. Setting ForStudents or CreatorID triggers further loads to
 * resolve display names. Import applies server rows and queues any missing icon for download,
 * while AllDataForUpload and JSONRow produce outgoing rows. The static list methods group students
 * and flag those who have behaviour records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.Contracts;
//
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    public class Behaviour : App4ImportObject, IExportData
    {
        //
        //
        //
        //
        public bool IsNew { get; set; }
        //
        //
        private int _creatorID;
        private string _creatorName;
        private string _studentName;
        //
        //
        //
        //
        public string ID { get; set; }
        public string Comment { get; set; }
        public string IconName { get; set; }
        public bool IsNegative { get; set; }
        //
        public bool IsDeleted { get; set; }
        //
        public DateTime CreatedOn { get; set; }
        public DateTime UpdatedOn { get; set; }
        public SyncState InSync { get; set; }
        //
        public int ClassID { get; set; }
        //
        public string ForStudents
        {
            get { return _forStudents; }
			// An empty string clears StudentName. A single student ID loads that student to fill
			// StudentName. A list of several IDs leaves StudentName as it was.
			set
			{
				_forStudents = value;
				if (_forStudents.Length == 0)
				{
					_studentName = "";
				}
				else
				{
                		string[] parts = _forStudents.Split(',');
					if (parts.Length == 1) {
                		Student aStudent = new Student();
						aStudent.LoadData(_forStudents.ToInt());
						_studentName = aStudent.FullAndPreferredName;
					}
				}
			}
        }
		private string _forStudents;
		/// <summary>
		/// The z fields hold the snapshot taken by SaveState, which Restore and IsDirty read back.
		/// </summary>
		private string zForStudents;
		private string zComment;
        private string zIconName;
        private bool zIsNegative;
		//
		//
		public string StudentName { get { return _studentName; } }
		//
		// IImportData
		//
		public override SyncFlags ImpactedFlags { get { return SyncFlags.Students; } }

		
		
		/// <summary>
		/// Each assignment loads the user to set CreatorName. A student creator shows as the
		/// localised "Me", a teacher or admin by their NameForStudent, and any other user type as
		/// "???". Every LoadData and Import therefore runs these queries as well.
		/// </summary>
		public int CreatorID
		{
			get { return _creatorID; }
			set
			{
				_creatorID = value;
				User forUser = new User();
				forUser.LoadData(_creatorID);
				//
				switch (forUser.UserType)
				{
					case UserType.Student:
						_creatorName = Localized.Item("Me");
						break;
					case UserType.Teacher:
                    case UserType.Admin:
                        Staff aStaff = new Staff();
						aStaff.LoadData(_creatorID);
						_creatorName = aStaff.NameForStudent;
						break;
					default:
						_creatorName = "???";
						break;
				}
			}
		}
		//
		//
        //
		public string CreatorName { get { return _creatorName; } }
		//
		//
		public bool HasIcon
		{
			get
			{
				return IconName.IsSomething();
			}
		}
		/// <summary>
		/// Joins the creator name and the formatted creation time with a comma and a space.
		/// </summary>
		public string Author
		{
			get
			{
				var aStringBuilder = new System.Text.StringBuilder(100);
				aStringBuilder.Append(CreatorName);
				aStringBuilder.Append(", ");
				aStringBuilder.Append(CreatedOn.formatDateTimeAt());
				return aStringBuilder.ToString();
			}
		}
		//
		//
		//
		public void LoadNew(int studentID, bool isNegative)
		{
			IsNew = true;
			ID = Utils.NewID();
			CreatorID = MessageBoard.CurrentUser.UserID;
			CreatedOn = DateTime.Now;
			InSync = SyncState.New;
			IsNegative = isNegative;
			IconName = "";
			Comment = "";
			// Going through the ForStudents setter with one ID fills StudentName straight away.
			ForStudents = studentID.ToString();
			//	
			SaveState();
		}
		//
		//
		//
		public void LoadData(string forID)
		{
			// Columns are read by position and must follow the select list. CreatorID and
			// ForStudents are assigned through their setters, so loading one behaviour also loads
			// its creator and, when there is a single student, that student. UpdatedOn is not read
			// here.
			IDataStatement aStatement;

			var mySQL = new System.Text.StringBuilder(150);

			mySQL.Append("select Comment,IconName,IsNegative, CreatorID,CreatedOn, IsDeleted,InSync");
			mySQL.Append(",ForStudents");
			mySQL.Append("  from tblBehaviour");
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
				this.Comment = aStatement.ColumnString(0);
				this.IconName = aStatement.ColumnString(1);
				this.IsNegative = aStatement.ColumnBool(2);
				//
				this.CreatorID = aStatement.ColumnInt(3);
				this.CreatedOn = aStatement.ColumnDateTime(4);
				//
				this.IsDeleted = aStatement.ColumnBool(5);
				this.InSync = (SyncState)aStatement.ColumnInt(6);
				//
				this.ForStudents = aStatement.ColumnString(7);
				//
				aStatement.Close();
				//
				SaveState();
			}
		}
		public void SaveData()
		{
			SaveData(SyncState.Required);
		}
		/// <summary>
		/// CreatorID and CreatedOn are bound only for the insert, so an update leaves them as they
		/// were first stored. Parameters are positional: ID comes first for the insert and last for
		/// the update. Neither statement writes UpdatedOn.
		/// </summary>
		public void SaveData(SyncState syncState)
		{
			IDataStatement aStatement;

			var mySQL = new System.Text.StringBuilder(150);
			//
			if (InSync != SyncState.New) InSync = syncState;
			//
			if (IsNew)
			{
				mySQL.Append("insert into tblBehaviour (");
				mySQL.Append("  ID, Comment,IconName,IsNegative,");
				mySQL.Append("  InSync,IsDeleted, CreatorID,CreatedOn");
				mySQL.Append(",ForStudents");
				mySQL.Append(") values (?, ?,?,?, ?,0, ?,?, ?)");
			}
			else
			{
				mySQL.Append("update tblBehaviour set");
				mySQL.Append("  Comment = ?,IconName = ?,IsNegative = ?,InSync = ?");
				mySQL.Append(",ForStudents = ?");
				mySQL.Append("  where ID = ?");
			}

			aStatement = dataManager.CreateStatement(mySQL.ToString());
			if (aStatement != null)
			{
				if (IsNew) aStatement.AddParameterWithString(ID);
				//
				aStatement.AddParameterWithString(Comment);
				aStatement.AddParameterWithString(IconName);
				aStatement.AddParameterWithBool(IsNegative);
				aStatement.AddParameterWithInt((int)InSync);
				//
				if (IsNew)
				{
					aStatement.AddParameterWithInt(CreatorID);
					aStatement.AddParameterWithDateTime(CreatedOn);
				}
				aStatement.AddParameterWithString(ForStudents);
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
				//
				SaveState();
			}
		}
		//
		public void SaveState()
		{
			// Captures only Comment, IconName, IsNegative and ForStudents, and Restore puts back
			// exactly these four.
			zComment = dataManager.Clone(Comment);
            zIconName = dataManager.Clone(IconName);
            zIsNegative = IsNegative;
			zForStudents = dataManager.Clone(ForStudents);
		}
		public void Delete()
		{
			// Soft delete: the row stays, with IsDeleted set to 1 and InSync to 2. Since 2 is not
			// 1, AllDataForUpload picks the row up and JSONRow sends it as ACTION D. The object's
			// own fields are not changed.
			var mySQL = "update tblBehaviour set IsDeleted = 1, InSync = 2 where ID = ?";

			IDataStatement aStatement = dataManager.CreateStatement(mySQL);
			if (aStatement != null)
			{
				aStatement.AddParameterWithString(ID);
				aStatement.ExecuteNonQuery();
				aStatement.Close();
			}
		}
		public void Restore()
		{
			Comment = dataManager.Clone(zComment);
			IconName = dataManager.Clone(zIconName);
            IsNegative = zIsNegative;
			// Restoring ForStudents goes through its setter, so StudentName is recomputed.
			ForStudents = dataManager.Clone(zForStudents);
		}
		/// <summary>
		/// True only when students and a comment are both present and the comment differs from the
		/// snapshot.
		/// </summary>
		public bool IsComplete()
		{
			bool done = false;
			//
			if (ForStudents.Length != 0)
			{
					if (Comment.Length != 0)
					{
						done = IsDirty();
					}
			}
			return done;
		}
		/// <summary>
		/// Only Comment is compared with its snapshot. Changing just the icon, the flag or the
		/// students leaves this false.
		/// </summary>
		public bool IsDirty()
		{
			bool dirty = true;
			//
			if (Comment == zComment)
			{
				dirty = false;
			}
			return dirty;
		}
		//
		// IImportData
		//
		public override void Import(JObject row)
        {
            // ACTION D deletes the local row and returns. Otherwise ACTION A inserts through
            // IsNew, and other actions update.
            var ACTION = sanitizeString(row, "ACTION");
            var ID = sanitizeString(row, "ID");

            if (ACTION == "D")
            {
				dataManager.DeleteRecord(ID, "tblBehaviour");
                return;
            }
            //
            IsNew = (ACTION == "A");
            //
            this.ID = ID;
            //
            this.Comment = sanitizeString(row, "Comment");
            this.IconName = sanitizeString(row, "IconName");
            this.IsNegative = sanitizeBool(row, "IsNegative");
            //
            this.IsDeleted = sanitizeBool(row, "IsDeleted");
            //
            this.CreatorID = sanitizeInt(row, "CreatorID");
            this.CreatedOn = sanitizeDateTime(row, "CreatedOn");
            this.UpdatedOn = sanitizeDateTime(row, "UpdatedOn");
            //
            InSync = SyncState.OK;
            //
			this.ForStudents = sanitizeString(row, "StudentID");
			//
            SaveData(SyncState.OK);
			//
            if (IconName.IsSomething())
            {
                // The icon is looked for under the user cache path. A download from the school's
                // behaviour path is queued only when the combined path resolves inside the cache
                // folder and no file exists there yet.
                string cachePath = this.FileManager.UserCachePath();
                string localURL = string.Format("{0}{1}", cachePath, IconName);
                //
                if (IsInsideFolder(cachePath, localURL) && !this.FileManager.FileExists(localURL))
                {
                    string remoteURL = string.Format("{0}{1}", MessageBoard.School.BehaviourPath, IconName);
                    FileTransferItem.AddNew(FileTransferItem.Download, remoteURL, localURL, SyncFlags.HomeImage);
                }
            }
        }
		/// <summary>
		/// Both paths are made absolute, and the folder gets a trailing separator before the prefix
		/// test. With that separator, /data/cache2/x does not count as inside /data/cache, and an
		/// IconName such as ../x.png, which resolves above the folder, fails the test. The
		/// comparison ignores case, and any exception during resolution returns false.
		/// </summary>
		private static bool IsInsideFolder(string folder, string path)
		{
			try
			{
				string baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
				string separator = System.IO.Path.DirectorySeparatorChar.ToString();
				if (!baseDir.EndsWith(separator)) baseDir += separator;
				string fullPath = System.IO.Path.GetFullPath(path);
				return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Loads every behaviour whose InSync column is not 1, including soft-deleted ones, which
		/// JSONRow sends as ACTION D.
		/// </summary>
		public static List<IExportData> AllDataForUpload()
		{
			List<IExportData> items = new List<IExportData>(4);

			var aManager = MessageBoard.DataManager;

			IDataStatement aStatement;

			string aID;

			var sql = string.Format("select ID from tblBehaviour where InSync != 1");

			aStatement = aManager.CreateStatement(sql);
			if (aStatement != null)
			{
				aStatement.Open();

				while (aStatement.ReadRow())
				{
					aID = aStatement.ColumnString(0);
					//
					var aBehaviour = new Behaviour();
					aBehaviour.LoadData(aID);
					//
					items.Add(aBehaviour);
				}

				aStatement.Close();
			}
			return items;
		}
		/// <summary>
		/// A deleted record carries only ACTION and ID. Other records add their fields, including
		/// the resolved CreatorName and the student list under StudentID.
		/// </summary>
		public Dictionary<string, object> JSONRow()
		{
			Dictionary<string, object> jsonItem = new Dictionary<string, object>(11);

			string ACTION;
			if (IsDeleted)
			{
				ACTION = "D";
			}
			else
			{
				if (InSync == SyncState.New) ACTION = "A";
				else ACTION = "U";

				jsonItem.Add("Comment", Comment);
				jsonItem.Add("IconName", IconName);
				jsonItem.Add("IsNegative", IsNegative);
				//
				jsonItem.Add("IsDeleted", IsDeleted);
				//
                jsonItem.Add("CreatedOn", CreatedOn.formatAnsiDateTime());
				jsonItem.Add("UpdatedOn", nullifyDate(UpdatedOn));
				jsonItem.Add("CreatorName", CreatorName);
				//
				jsonItem.Add("StudentID", ForStudents);
			}
			jsonItem.Add("ACTION", ACTION);
			jsonItem.Add("ID", ID);

			return jsonItem;
		}
		//
		//
		//
		public static List<GroupStudents> ListMyClasses()
		{
			var SQL = new System.Text.StringBuilder(300);
			//
			SQL.AppendLine("select s.ID, c.ClassName, t.Awards, cast(c.ID as text)");
			SQL.AppendLine("from tblStudentClasses sc");
			SQL.AppendLine("join tblStudent s on sc.StudentID = s.ID");
			SQL.AppendLine("join tblClass c on sc.ClassID = c.ID");
			SQL.AppendLine("left join (select s2.ID as StudentID,count(*) as Awards from tblStudent s2 join tblBehaviour b on ','||b.ForStudents||',' like '%,'||s2.ID||',%' where coalesce(b.IsDeleted,0) = 0 group by s2.ID) t on t.StudentID = s.ID");
			SQL.Append("order by c.ClassName, s.LastName, s.FirstName");
			//
			return GroupList(SQL.ToString());
		}
		public static List<GroupStudents> ListYearLevels()
		{
			var SQL = new System.Text.StringBuilder(300);
			//
			SQL.AppendLine("select s.ID, s.YearLevel, t.Awards, s.YearLevel");
			SQL.AppendLine("from tblStudent s");
			SQL.AppendLine("left join (select s2.ID as StudentID,count(*) as Awards from tblStudent s2 join tblBehaviour b on ','||b.ForStudents||',' like '%,'||s2.ID||',%' where coalesce(b.IsDeleted,0) = 0 group by s2.ID) t on t.StudentID = s.ID");
			SQL.Append("order by s.YearLevel, s.LastName, s.FirstName");
			//
			return GroupList(SQL.ToString());
		}
		public static List<GroupStudents> ListWholeSchool()
		{
			// To assist with proper ordering of symbols (-,',() etc store as their ascii hex equivalent: hex(substr(s.LastName,1,1)
			var SQL = new System.Text.StringBuilder(300);
			//
			SQL.AppendLine("select s.ID, substr(s.LastName,1,1), t.Awards, hex(substr(s.LastName,1,1))");
			SQL.AppendLine("from tblStudent s");
			SQL.AppendLine("left join (select s2.ID as StudentID,count(*) as Awards from tblStudent s2 join tblBehaviour b on ','||b.ForStudents||',' like '%,'||s2.ID||',%' where coalesce(b.IsDeleted,0) = 0 group by s2.ID) t on t.StudentID = s.ID");
			SQL.Append("order by s.LastName, s.FirstName");
			//
			return GroupList(SQL.ToString());
		}
		/// <summary>
		/// Expects four columns: student ID, group label, award count and group key. A group opens
		/// whenever the key differs from the previous row's, so rows must arrive with equal keys
		/// next to each other. lastGroupKey starts as a newline, so the first row opens a group
		/// unless its key is exactly that. Each student is loaded with a further query and gets
		/// HasAwards set when the count is above zero.
		/// </summary>
		public static List<GroupStudents> GroupList(string SQL)
		{
			List<GroupStudents> items = new List<GroupStudents>(10);

			IDataStatement aStatement;

			int studentID; string groupLabel;
			string groupKey;
			string lastGroupKey = "\n"; ;
			//
			int awards;
			//
			//
			GroupStudents group = null;
			var aManager = MessageBoard.DataManager;
			aStatement = aManager.CreateStatement(SQL);
			if (aStatement != null)
			{
				aStatement.Open();
				while (aStatement.ReadRow())
				{
					studentID = aStatement.ColumnInt(0);
					groupLabel = aStatement.ColumnString(1);
					awards = aStatement.ColumnInt(2);
					groupKey = aStatement.ColumnString(3);
					var aStudent = new Student();
					aStudent.LoadData(studentID);
					aStudent.HasAwards = awards > 0;
					//
					if (groupKey != lastGroupKey)
					{
						group = new GroupStudents(groupLabel);
						items.Add(group);
						lastGroupKey = groupKey;
					}
					group.Items.Add(aStudent);
				}

				aStatement.Close();
			}
			return items;
		}
		//
		//
		//
		public static List<Behaviour> BehaviourListForStudent(int studentID)
		{
			// The student ID is formatted into the pattern, so ForStudents '4,17' matches student
			// 17 but not student 1. Results are newest first.
			string q = string.Format("select ID from tblBehaviour where IsDeleted=0 and ','||ForStudents||',' like '%%,{0},%%' order by CreatedOn DESC", studentID);
			//
			return BehavioursList(q);
		}
        //
		//
		public static List<Behaviour> BehavioursList(string SQL)
		{
			// Column 0 of the query must be a behaviour ID. Each one is loaded with its own query,
			// which also resolves creator and student names.
			IDataManager theDataManager = MessageBoard.DataManager;

			List<Behaviour> items = new List<Behaviour>(5);

			IDataStatement aStatement = theDataManager.CreateStatement(SQL);
			if (aStatement != null)
			{
				aStatement.Open();
				while (aStatement.ReadRow())
				{
					Behaviour behaviour = new Behaviour();
					behaviour.LoadData(aStatement.ColumnString(0));
					items.Add(behaviour);
				}
				aStatement.Close();
			}
			return items;
		}
	}
}
