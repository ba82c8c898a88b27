/*
 * Keeps one help group row in tblHelpGroup in step with the import feed. Import either passes a
 * delete to the data manager or fills the properties and calls SaveData, which chooses insert or
 * update from IsNew. TopGroupID is a static lookup that HelpList.Items uses to decide which group
 * shows the other groups as headers.
 */
using Newtonsoft.Json;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
	public class HelpGroup : App4ImportObject
	{
		#region Constructor

		public HelpGroup()
		{ }

		#endregion

		#region Properties

		public bool IsNew
		{ get; set; }

		public int ID 
		{ get; set; }

		public string GroupName
		{ get; set; }

		public int Sequence
		{ get; set; }

		public bool IsTopGroup
		{ get; set; }

		public override SyncFlags ImpactedFlags
		{ get { return SyncFlags.Help; } }

		#endregion

		#region Database Methods

		/// <summary>
		/// Columns are read by position, so the select list order must match indexes 0 to 2 below.
		/// The object is then marked as existing with ID set to forID.
		/// </summary>
		public void LoadData(int forID)
		{
			IDataStatement _stmt = null;

			StringBuilder sql = new StringBuilder(139); 
			sql.Append("select GroupName,Sequence,IsTopGroup");
			sql.Append("  from tblHelpGroup");
			sql.Append(" where ID = ?");

			_stmt = dataManager.CreateStatement(sql.ToString());
			if(_stmt != null) 
			{
				_stmt.AddParameterWithInt(forID);

				_stmt.Open();
				_stmt.ReadRow();

				IsNew = false;
				ID = forID;
				GroupName = _stmt.ColumnString(0);
				Sequence = _stmt.ColumnInt(1);
				IsTopGroup = _stmt.ColumnBool(2);

				_stmt.Close();
			}
		}

		/// <summary>
		/// Parameters are bound by position, so ID is added first for the insert and last for the
		/// update, matching where its placeholder sits in each statement.
		/// </summary>
		public void SaveData()
		{
			IDataStatement _stmt = null;

			StringBuilder sql = new StringBuilder(140); 
			if (IsNew) 
			{
				sql.Append("insert into tblHelpGroup (");
				sql.Append("  ID, GroupName,Sequence,IsTopGroup)");
				sql.Append(" values (?, ?,?,?)");
			} 
			else 
			{
				sql.Append("update tblHelpGroup set");
				sql.Append("  GroupName = ?,Sequence = ?,IsTopGroup = ?");
				sql.Append("  where ID = ?");
			}

			_stmt = dataManager.CreateStatement(sql.ToString());
			if (_stmt != null) 
			{
				if (IsNew) { _stmt.AddParameterWithInt(this.ID); }
				_stmt.AddParameterWithString(GroupName);
				_stmt.AddParameterWithInt(Sequence);
				_stmt.AddParameterWithBool(IsTopGroup);
				if (!IsNew) { _stmt.AddParameterWithInt(this.ID); }

				// The statement is closed even when execution throws. IsNew is cleared only after
				// a successful execute, so a failed insert is tried again as an insert.
				try { _stmt.ExecuteNonQuery(); }
				finally { _stmt.Close(); }

				IsNew = false;
			}
		}
					
		/// <summary>
		/// ACTION "D" deletes by ID and returns before any field is set. "A" saves a new row, and
		/// every other action value is saved as an update of that ID.
		/// </summary>
		public override void Import(JObject row)
		{
			string _action = sanitizeString(row, "ACTION");
			int _id = sanitizeInt(row, "ID");

			if (_action == "D") 
			{ 
				dataManager.DeleteRecord(_id, "tblHelpGroup"); 
				return; 
			}
      
			IsNew  = _action == "A";
			ID = _id;
			GroupName = sanitizeString(row, "GroupName");
			Sequence = sanitizeInt(row, "Sequence");
			IsTopGroup = sanitizeBool(row, "IsTopGroup");
			SaveData();       
		}

		/// <summary>
		/// Takes the first row flagged IsTopGroup = 1. If no row matches or the statement cannot be
		/// created, the default below is returned.
		/// </summary>
		public static int TopGroupID()
		{
			IDataManager _dm = MessageBoard.DataManager;
			IDataStatement _stmt;
      int _result = 2; // Assuming the top group is likely to be ID 2. In an empty database it will be 1...

			_stmt = _dm.CreateStatement("select ID from tblHelpGroup where IsTopGroup = 1 limit 1");
			if (_stmt != null) 
			{
				_stmt.Open();
				if (_stmt.ReadRow()) 
				{ 
					_result = _stmt.ColumnInt(0); 
				}
				_stmt.Close();
			}

			return _result;
		}

		#endregion



	}
}
