/*
 * Represents one homework task. It loads and saves the task in tblHomework, tracks its sync state
 * for upload, and keeps per-student progress rows in tblHomeworkStatus. Local edits go through
 * SaveData, which marks existing records with SyncState.Required. Import stores server rows with
 * SyncState.OK and rebuilds the status rows from the student lists in the feed. AllDataForUpload
 * and JSONRow form the outbound path, and the static list methods group loaded homework by due
 * date, class or student.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
	public class Homework : _Task, IExportData
	{
		#region Class Data

		/// <summary>
		/// Set through ApprovedBy, whose setter also refreshes the cached approver name.
		/// </summary>
		private string _approvedBy;
		/// <summary>
		/// Cached full name of the approver. It keeps its previous value while importing, because
		/// the setter returns before the lookup.
		/// </summary>
		private string _approverName;

		#endregion

		#region Properties

		public DateTime ApprovedOn
		{ get; set; }

		public bool IsSignedOff
		{ get; set; }

		/// <summary>
		/// Comma-separated student ID lists taken from the import feed. Only SaveStats reads them,
		/// to set the flags on the status rows.
		/// </summary>
		private string StartedStudents
		{ get; set; }

		private string CompletedStudents
		{ get; set; }

		private string SignedOffStudents
		{ get; set; }

		/// <summary>
		/// Filled by CalculateHomeworkStats. They keep their earlier values when that method finds
		/// a count of 0.
		/// </summary>
		public int StartedPct
		{ get; private set; }

		public int CompletedPct
		{ get; private set; }

		public int SignedOffPct
		{ get; private set; }

		public override SyncFlags ImpactedFlags
		{ get { return SyncFlags.Homework; } }

		/// <summary>
		/// During import the setter stores the ID only, which skips a Guardian load for every
		/// imported row. A null ID clears the name to an empty string.
		/// </summary>
		public string ApprovedBy
		{
			get { return _approvedBy; }
			set
			{
				_approvedBy = value;
				if (_isImporting)
				{
					return;
				}
				if (_approvedBy == null)
				{
					_approverName = "";
					return;
				}
				Guardian _guardian = new Guardian();
				_guardian.LoadData(_approvedBy);
				_approverName = _guardian.FullName;
			}
		}

		public string ApproverName
		{ get { return _approverName; } }

		/// <summary>
		/// Two lines, the approver and then the approval date, each built from a localized format
		/// string.
		/// </summary>
		public string ApprovedByText
		{
			get
			{
				string _by = string.Format(Localized.Item("HomeworkVC.ApprovedBy"), ApproverName);
				string _on = string.Format(Localized.Item("HomeworkVC.On"), ApprovedOn.formatDateTimeAt());
				return string.Format("{0}\n{1}", _by, _on);
			}
		}

		/// <summary>
		/// Gives the same two lines as ApprovedByText, joined with + instead of a format string.
		/// </summary>
		public string SignatoryText
		{
			get
			{
				string _by = string.Format(Localized.Item("HomeworkVC.ApprovedBy"), ApproverName);
				string _on = string.Format(Localized.Item("HomeworkVC.On"), ApprovedOn.formatDateTimeAt());
				return _by + "\n" + _on;
			}
		}

		/// <summary>
		/// The most advanced stage is reported first: approval outranks completion, and completion
		/// outranks start. For example, a task with Started and IsCompleted set but no ApprovedOn
		/// shows the Completed line. The result is null when none of the three is set.
		/// </summary>
		public string Status
		{
			get
			{
				string _status;
				if (ApprovedOn != DateTime.MinValue)
				{
					_status = string.Format("{0}: {1}", Localized.Item("Approved"), ApprovedOn.formatDateDue());
				}
				else if (IsCompleted)
				{
					_status = string.Format("{0}: {1}", Localized.Item("Completed"), Completed.formatDateDue());
				}
				else if (Started != DateTime.MinValue)
				{
					_status = string.Format("{0}: {1}", Localized.Item("Started"), Started.formatDateDue());
				}
				else
				{
					_status = null;
				}
				return _status;
			}
		}

		public bool IsApproved
		{ get { return ApprovedOn.IsSomething(); } }

		#endregion

		#region Methods

		/// <summary>
		/// Friday adds 3 days and Saturday adds 2, both landing on Monday. Sunday takes the default
		/// of 1 day, which is also Monday.
		/// </summary>
		public void LoadNew()
		{
			// We need to make the new 'Due' date the following Monday if tomorrow falls
			// on a weekend.
			DateTime _dueDate;
			switch (System.DateTime.Today.DayOfWeek)
			{
				case DayOfWeek.Friday:
					_dueDate = DateTime.Today.AddDays(3);
					break;
				case DayOfWeek.Saturday:
					_dueDate = DateTime.Today.AddDays(2);
					break;
				default:
					_dueDate = DateTime.Today.AddDays(1);
					break;
			}

			IsNew = true;
			ID = Utils.NewID();
			IsDeleted = false; 
			Task = null;
			FullDescription = null;
			Resources = null;
			Due = _dueDate;
			Started = DateTime.MinValue;
			Completed = DateTime.MinValue;
			ApprovedOn = DateTime.MinValue;
			// This goes through the setter, which clears ApproverName unless an import is running.
			ApprovedBy = null;
			CreatorID = MessageBoard.CurrentUser.UserID;
			CreatedOn = DateTime.Now;
			ClassID = 0;
			// State New makes later saves keep New, so JSONRow reports the record with action "A".
			InSync = SyncState.New;
			ForStudents = "";
			SaveState();
		}

		/// <summary>
		/// Columns are read by position in select order. Assigning ApprovedBy runs its setter, so
		/// each load also loads the approving Guardian's name unless an import is running.
		/// </summary>
		public void LoadData(string forID)
		{
			IDataStatement _stmt = null;


			StringBuilder sql = new StringBuilder(150); 
			sql.Append("select");
			sql.Append("    IsDeleted,Task,FullDescription,Resources,Due,Started,Completed,ApprovedOn,");
			sql.Append("    ApprovedBy,CreatorID,CreatedOn,ClassID,InSync,");
			sql.Append("ForStudents");
			sql.Append("  from tblHomework");
			sql.Append(" where ID = ?");

			_stmt = dataManager.CreateStatement(sql.ToString());
			if(_stmt != null) 
			{
				_stmt.AddParameterWithString(forID);

				_stmt.Open();
				_stmt.ReadRow();

				IsNew = false;
				ID = forID;
				IsDeleted = _stmt.ColumnBool(0); 
				Task = _stmt.ColumnString(1); 
				FullDescription = _stmt.ColumnString(2); 
				Resources = _stmt.ColumnString(3); 
				Due = _stmt.ColumnDateTime(4); 
				Started = _stmt.ColumnDateTime(5); 
				Completed = _stmt.ColumnDateTime(6); 
				ApprovedOn = _stmt.ColumnDateTime(7); 
				ApprovedBy = _stmt.ColumnString(8); 
				CreatorID = _stmt.ColumnInt(9); 
				CreatedOn = _stmt.ColumnDateTime(10); 
				ClassID = _stmt.ColumnInt(11); 
				InSync = (SyncState)_stmt.ColumnInt(12);
				ForStudents = _stmt.ColumnString(13);

				_stmt.Close();

				SaveState();
			}
		}

		public override void SaveData()
		{
			SaveData(SyncState.Required);
		}
		
		/// <summary>
		/// A record in state New keeps that state whatever syncState is passed. Any other record
		/// takes the given state: Required from the public SaveData, OK from Import.
		/// </summary>
		private void SaveData(SyncState syncState)
		{
			IDataStatement _stmt = null;

			StringBuilder sql = new StringBuilder(300); 

			// If this is not a new record...
			if (InSync != SyncState.New)
			{	
				InSync = syncState;
			}

			if (IsNew) 
			{
				sql.Append("insert into tblHomework (");
				sql.Append("  ID, IsDeleted,Task,FullDescription,Resources,");
				sql.Append("  Due,Started,Completed,ApprovedOn,ApprovedBy,");
				sql.Append("  CreatorID,CreatedOn,ClassID,");
				sql.Append("ForStudents,");
				sql.Append("  InSync)");
				sql.Append(" values (?, ?,?,?,?, ?,?,?,?,?, ?,?,?, ?,?)");
			} 
			else 
			{
				sql.Append("update tblHomework set");
				sql.Append("  IsDeleted = ?,Task = ?,FullDescription = ?,Resources = ?,");
				sql.Append("  Due = ?,Started = ?,Completed = ?,ApprovedOn = ?,ApprovedBy = ?,");
				sql.Append("  CreatorID = ?,CreatedOn = ?,ClassID = ?,");
				sql.Append("ForStudents = ?,");
				sql.Append("InSync = ?");
				sql.Append("  where ID = ?");
			}

			_stmt = dataManager.CreateStatement(sql.ToString());
			if (_stmt != null) 
			{
				// ID goes first for the insert and last for the update, matching each statement's
				// placeholder order.
				if (IsNew) { _stmt.AddParameterWithString(this.ID); }
				_stmt.AddParameterWithBool(IsDeleted);
				_stmt.AddParameterWithString(Task); 
				_stmt.AddParameterWithString(FullDescription); 
				_stmt.AddParameterWithString(Resources); 
				// Due is bound through AddParameterWithDate, while the other dates use
				// AddParameterWithDateTime.
				_stmt.AddParameterWithDate(Due); 
				_stmt.AddParameterWithDateTime(Started); 
				_stmt.AddParameterWithDateTime(Completed); 
				_stmt.AddParameterWithDateTime(ApprovedOn); 
				_stmt.AddParameterWithString(ApprovedBy); 
				_stmt.AddParameterWithInt(CreatorID); 
				_stmt.AddParameterWithDateTime(CreatedOn); 
				_stmt.AddParameterWithInt(ClassID); 
				_stmt.AddParameterWithString(ForStudents);
				_stmt.AddParameterWithInt((int)InSync);
				if (!IsNew) { _stmt.AddParameterWithString(this.ID); }
				
				try
				{
					_stmt.ExecuteNonQuery(); 
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					_stmt.Close();
				}

				// Cleared only after a successful execute, so a failed insert is retried as an
				// insert.
				IsNew = false;

				SaveState();
			}
		}

		/// <summary>
		/// Hands the ID to the data manager's DisableRecord. The list queries below leave out rows
		/// whose IsDeleted is set, treating null as 0.
		/// </summary>
		public void Delete()
		{
			dataManager.DisableRecord(ID, "tblHomework");
		}

		private void setStudentList(string theStudentList, int theClassID)
		{
		}

		private string selectedStudents()
		{
			string _sql = "";

			return _sql;
		}

		private void createDefaultStats()
		{
		}

    /// <summary>
    /// Counts this homework's status rows and sums their 0/1 flags, then turns each sum into a
    /// whole percentage, truncated toward zero. For example, 3 rows with 2 started give (2/3)*100 =
    /// 66.67, stored as 66. When the count read back is 0 the division is skipped.
    /// </summary>
    public void CalculateHomeworkStats()
    {
      IDataStatement _stmt;
			string _sql = "select count(HomeworkID), sum(Started), sum(Complete), sum(SignedOff) from tblHomeworkStatus where HomeworkID = ? group by HomeworkID"; 
			_stmt = dataManager.CreateStatement(_sql);

			if (_stmt != null)
			{ 
        _stmt.AddParameterWithString(ID);
				_stmt.Open();
				_stmt.ReadRow();

				int _count = _stmt.ColumnInt(0);
				// Reading the sums as float keeps the division from truncating to 0 before the
				// multiply by 100.
				float _started = _stmt.ColumnFloat(1);
				float _complete = _stmt.ColumnFloat(2);
				float _signedOff = _stmt.ColumnFloat(3);

				if (_count > 0)
				{
          StartedPct = (int)((_started / _count) * 100F);
          CompletedPct = (int)((_complete / _count) * 100F);
          SignedOffPct = (int)((_signedOff / _count) * 100F);
				}

				_stmt.Close();
			}
    }


    /// <summary>
    /// Returns one TaskStats per status row for forID. Students who have started, completed and
    /// signed off come first, then the rest by surname and first name.
    /// </summary>
    public static List<TaskStats> DetailedStats(string forID)
    {
      List<TaskStats> _results = new List<TaskStats>(20);
      IDataStatement _stmt;
			TaskStats _ts;

      string _sql = @"select s.FirstName,s.LastName,s.PreferredName, h.Started,h.Complete,h.SignedOff 
                      from tblHomeworkStatus h join tblStudent s on h.StudentID = s.ID
                      where HomeworkID = ?
                      order by started desc,complete desc, signedoff desc, s.LastName, s.FirstName";
      _stmt = MessageBoard.DataManager.CreateStatement(_sql);
      if(_stmt != null)
      {
        _stmt.AddParameterWithString(forID);
        _stmt.Open();
        while (_stmt.ReadRow()) 
        {
					string _firstName = _stmt.ColumnString(0);
					string _lastName = _stmt.ColumnString(1);
					string _prefName = _stmt.ColumnString(2);
					bool _started = _stmt.ColumnBool(3);
					bool _complete = _stmt.ColumnBool(4);
					bool _signedOff = _stmt.ColumnBool(5);
					
					_ts = new TaskStats(_firstName, _lastName, _prefName, _started, _complete, _signedOff);
					_results.Add(_ts);
        }

        _stmt.Close();
      }

      return _results;     
    }

    /// <summary>
    /// Groups are keyed by class name, and within a class the latest due date comes first.
    /// </summary>
    public static List<GroupHomework> ClassHomework()
    {
      string _sql = @"select h.ID, c.ClassName from tblHomework h join tblClass c on h.ClassID=c.ID where coalesce(h.IsDeleted, 0) = 0 order by c.ClassName, h.Due desc";
      return HomeworkList(_sql, false);
    }

    /// <summary>
    /// Groups are keyed by due date, earliest first.
    /// </summary>
    public static List<GroupHomework> DueHomework()
    {
      string _sql = @"select ID, Due from tblHomework where coalesce(IsDeleted, 0) = 0 order by Due";
      return HomeworkList(_sql);
    }

    /// <summary>
    /// Matches students to homework by wrapping both the student ID and ForStudents in commas, so
    /// ID 12 matches the list 3,12,40 but not 120. The group key is the upper-cased surname, the
    /// first name and the ID after a tilde, which keeps students with the same name apart.
    /// </summary>
    public static List<GroupHomework> StudentHomework()
    {
      string _sql = @"select h.ID, upper(s.LastName)||', '||s.FirstName||'~'||s.ID from tblStudent s join tblHomework h on like('%,'||s.ID||',%',','||h.ForStudents||',')>0 where coalesce(IsDeleted, 0) = 0 order by s.LastName, s.FirstName, s.ID, h.Due DESC";
      return HomeworkList(_sql, false);
    }

    /// <summary>
    /// Starts a new group whenever the key differs from the previous row's key, so the SQL must
    /// sort rows by that key. With forDueKey the key is column 1's date in ANSI form and the group
    /// is built from the date; otherwise column 1's text is both key and group name. Each row loads
    /// a full Homework by ID.
    /// </summary>
    private static List<GroupHomework> HomeworkList(string SQL, bool forDueKey = true)
    {
      IDataStatement _stmt;
      Homework _hw;
      IDataManager _dm = MessageBoard.DataManager;
      List<GroupHomework> _list = new List<GroupHomework>(8);
      GroupHomework _group = null;
      DateTime _dueDate = DateTime.MinValue;
      string _key = "";

      _stmt = _dm.CreateStatement(SQL);
      if (_stmt != null)
      {
        _stmt.Open();
        while (_stmt.ReadRow())
        {
          string _id = _stmt.ColumnString(0);
          string _thisKey;
          if (forDueKey) 
          {
            _dueDate = _stmt.ColumnDateTime(1);
            _thisKey = _dueDate.formatAnsiDate();
          }
          else
          {
            _thisKey = _stmt.ColumnString(1);
          }

          _hw = new Homework();
          _hw.LoadData(_id);
          _hw.IsSignedOff = true;
          if (_thisKey != _key)
          {
            if (forDueKey)
            {
              _group = new GroupHomework(_dueDate);
            }
            else
            {
              _group = new GroupHomework(_thisKey);
            }
            _list.Add(_group);
          }
          _group.Items.Add(_hw);
          _key = _thisKey;
        }
        _stmt.Close();
      }

      return _list;
    }

		#endregion

		#region I/O

    /// <summary>
    /// Action "D" deletes by ID and returns before any field is set. Otherwise _isImporting is set
    /// so that assigning ApprovedBy skips the Guardian lookup. The fields are then copied, the
    /// status rows are rebuilt by SaveStats, and the record is saved with state OK.
    /// </summary>
    public override void Import(JObject row)
    {
      string _action = sanitizeString(row, "ACTION");
      string _id = sanitizeString(row, "ID");

      if (_action == "D") 
      { 
        dataManager.DeleteRecord(_id, "tblHomework"); 
        return; 
      }
      
			try 
			{
				_isImporting = true; 
      
				IsNew  = _action == "A";
				ID = _id;
				IsDeleted = sanitizeBool(row, "IsDeleted");
				Task = sanitizeString(row, "Task");
				FullDescription = sanitizeString(row, "FullDescription");
				Resources = sanitizeString(row, "Resources");
				Due = sanitizeDateTime(row, "Due");
				Started = sanitizeDateTime(row, "Started");
				Completed = sanitizeDateTime(row, "Completed");
				ApprovedOn = sanitizeDateTime(row, "ApprovedOn");
				ApprovedBy = sanitizeString(row, "ApprovedBy");
				CreatorID = sanitizeInt(row, "CreatorID");
				CreatedOn = sanitizeDateTime(row, "CreatedOn");
				ClassID = sanitizeInt(row, "ClassID");
				// Imported rows are stored with state OK, whereas local saves through the public
				// SaveData use Required.
				InSync = SyncState.OK;
				ForStudents = sanitizeString(row, "ForStudents");
				StartedStudents = sanitizeString(row, "StartedStudents");
				CompletedStudents = sanitizeString(row, "CompletedStudents");
				// The feed key is SignedStudents, not SignedOffStudents.
				SignedOffStudents = sanitizeString(row, "SignedStudents");

				// SaveStats runs before the homework row is written and relies on ForStudents and
				// the three student lists set above.
				SaveStats();
				SaveData(SyncState.OK);
			} 
			catch (Exception ex) 
			{
				throw ex;
			}
    }

    /// <summary>
    /// Loads every homework row whose InSync value is not 1, including deleted ones, so that
    /// JSONRow can report deletions as well as adds and updates.
    /// </summary>
    public static List<IExportData> AllDataForUpload() 
    {
      List<IExportData> _results = new List<IExportData>(4);
			IDataManager _dm = MessageBoard.DataManager;
			IDataStatement _stmt;
			Homework _homework;
			string _uniqueId;

			string _sql = string.Format("select ID from tblHomework where InSync != 1"); 
      _stmt = _dm.CreateStatement(_sql);
			if (_stmt != null) 
			{
				_stmt.Open();
				while (_stmt.ReadRow()) 
				{
					_uniqueId = _stmt.ColumnString(0);

					_homework = new Homework();
					_homework.LoadData(_uniqueId);

					_results.Add(_homework);
				}
				_stmt.Close();
			}

      return _results;
    }

    /// <summary>
    /// A deleted record is sent with only ACTION "D" and ID. Any other record sends all its fields,
    /// with ACTION "A" while in state New and "U" otherwise. Dates that were never set go through
    /// nullifyDateTime; Due is sent as an ANSI date and CreatedOn as an ANSI date-time.
    /// </summary>
    public Dictionary<string, object> JSONRow()
    {
      Dictionary<string, object> _item = new Dictionary<string, object>(14);
      string _action;

      if (IsDeleted)
      {
        _action = "D";
      }
      else
      {
        _action = (InSync == SyncState.New ? "A" : "U");
        _item.Add("IsDeleted", IsDeleted);
        _item.Add("Task", Task);
        _item.Add("FullDescription", FullDescription);
        _item.Add("Resources", Resources);
				_item.Add("Due", Due.formatAnsiDate());
				_item.Add("Started", nullifyDateTime(Started));
				_item.Add("Completed", nullifyDateTime(Completed));
				_item.Add("ApprovedOn", nullifyDateTime(ApprovedOn));
        _item.Add("ApprovedBy", ApprovedBy);
        _item.Add("CreatorID", CreatorID);
        _item.Add("CreatedOn", CreatedOn.formatAnsiDateTime());
        _item.Add("ClassID", ClassID);
        _item.Add("ForStudents", ForStudents);
      }
      _item.Add("ACTION", _action);
      _item.Add("ID", ID);

      return _item;
    }

		/// <summary>
		/// Deletes every status row for this homework and inserts a zeroed row for each numeric ID
		/// in ForStudents. It then sets Started, Complete and SignedOff for the IDs in the matching
		/// lists. Entries that do not parse are skipped, so "4, x,7" gives rows for 4 and 7.
		/// </summary>
		public void SaveStats()
		{
			IDataStatement _stmt;

			// Force insert of any missing 'StudentID's (for this task)
			executeForHomework("delete from tblHomeworkStatus where HomeworkID = ?");

			string [] _forStudents = ForStudents.Split(',');
			foreach (string id in _forStudents) 
			{
				int _studentID;
				if (!int.TryParse(id.Trim(), out _studentID)) { continue; }

				_stmt = dataManager.CreateStatement("insert into tblHomeworkStatus(HomeworkID, StudentID, Started, Complete, SignedOff) values (?, ?, 0, 0, 0)");
				if (_stmt != null)
				{
					_stmt.AddParameterWithString(ID);
					_stmt.AddParameterWithInt(_studentID);
					_stmt.ExecuteNonQuery();
					_stmt.Close();
				}
			}
			
			if (StartedStudents.IsSomething()) 
			{
				foreach (string id in _forStudents) 
				{
					// studentIDList rebuilds the list from parsed integers, so only digits and
					// commas are formatted into the SQL text.
					executeForHomework(string.Format("update tblHomeworkStatus set Started = 1 where HomeworkID = ? AND StudentID in ({0})", studentIDList(StartedStudents)));
				}
			}

			if (CompletedStudents.IsSomething()) 
			{
				foreach (string id in _forStudents) 
				{
					executeForHomework(string.Format("update tblHomeworkStatus set Complete = 1 where HomeworkID = ? AND StudentID in ({0})", studentIDList(CompletedStudents)));
				}
			}

			if (SignedOffStudents.IsSomething()) 
			{
				foreach (string id in _forStudents) 
				{
					executeForHomework(string.Format("update tblHomeworkStatus set SignedOff = 1 where HomeworkID = ? AND StudentID in ({0})", studentIDList(SignedOffStudents)));
				}
			}
		}	

		/// <summary>
		/// Binds this homework's ID to the statement's placeholder, so every SQL string passed here
		/// must contain exactly one ?, standing for HomeworkID.
		/// </summary>
		private void executeForHomework(string sql)
		{
			IDataStatement _stmt = dataManager.CreateStatement(sql);
			if (_stmt != null)
			{
				_stmt.AddParameterWithString(ID);
				_stmt.ExecuteNonQuery();
				_stmt.Close();
			}
		}

		/// <summary>
		/// Keeps only the entries that parse as int, so " 5,abc, 9" gives "5,9". If nothing parses,
		/// the result is an empty string.
		/// </summary>
		private static string studentIDList(string students)
		{
			List<string> _ids = new List<string>();
			foreach (string item in students.Split(','))
			{
				int _value;
				if (int.TryParse(item.Trim(), out _value)) { _ids.Add(_value.ToString()); }
			}
			return string.Join(",", _ids);
		}

		#endregion
	}
}
