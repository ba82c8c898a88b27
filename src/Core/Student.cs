/*
 * Student wraps one tblStudent row together with its address, its non-deleted guardians and its
 * homework and assignment loads. LoadData reads the row, loads the address when AddressID is
 * positive, reloads the guardians, then clears the cached loads and rescores WorkloadRating from
 * due dates against the student's two thresholds. SaveData inserts or updates depending on IsNew.
 * Import applies a JSON row and may queue a photo download, and AllDataForUpload and JSONRow
 * prepare unsynced rows for upload.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lanvoza.Core
{
  public class Student : Person, IExportData
  {
    /// <summary>
    /// Set only when LoadData finds an AddressID above zero. While it is null, DisplayAddress omits
    /// the address line.
    /// </summary>
    private Address _address;
    /// <summary>
    /// Filled on first use by AssignmentLoad, and HomeworkLoad does the same for the homework list.
    /// LoadData sets both back to null so that the next access queries again.
    /// </summary>
    private List<Workload> _assignmentLoad;
    private List<Workload> _homeworkLoad;
    /// <summary>
    /// Stays null until LoadGuardians runs, and LoadData calls it only when its statement was
    /// created.
    /// </summary>
    private List<Guardian> _guardians;

	#region Public Properties
    
    public string YearGroup                  { get; set; }
    public string YearLevel                  { get; set; }
    public string House                      { get; set; }
    public int HouseColor                    { get; set; }
    public string TutorGroup                 { get; set; }
    public string TutorGroupCoordinator      { get; set; }
	public string UserNamePosition           { get; set; }
	public string UserNameColor              { get; set; }
	public string UserNameStyle              { get; set; }
	public string UserClassPosition          { get; set; }
	public string UserClassColor             { get; set; }
	public string UserClassStyle             { get; set; }
    public int AddressID                     { get; set; }
    public string TimeTableID                { get; set; }
    public int WorkloadThreshold1            { get; set; }
    public int WorkloadThreshold2            { get; set; }
    /// <summary>
    /// IsSelected and WorkloadRating are not among the columns SaveData writes. WorkloadRating
    /// comes from CalculateWorkload or from the import row.
    /// </summary>
    public bool IsSelected                   { get; set; }
    public WorkloadLevel WorkloadRating      { get; set; }
    public bool ContactWarning               { get; set; }
    public bool HasNotes                     { get; set; }
    public bool HasAwards                    { get; set; }
    
  	public string ImageFilename {
		// TimeTableID "S123" gives "S123.jpg" inside the student photos folder.
		get { return $"{MessageBoard.FileManager.StudentPhotosPath()}{TimeTableID}.jpg"; }
	}
	

	/// <summary>
	/// The full address ends with a line break, and the phones follow on the next line joined by "
	/// / ", as in "5550100 / 5550199". With only one phone, no separator is added.
	/// </summary>
	public string DisplayAddress {
	  get {
		StringBuilder result = new StringBuilder(250);
		if (_address != null) {
		  result.AppendLine(_address.FullAddress);
		}
      	if (HomePhone.IsSomething())
      		result.Append(HomePhone);
      	if (MobilePhone.IsSomething()) {
      		if (HomePhone.IsSomething())
      			result.Append(" / ");
      		result.Append(MobilePhone);
      	}
		return result.ToString();
	  }
	}
	
	public bool HasAllergies { 
		get { return Allergies.IsSomething(); }
	}
	
	public List<Guardian> Guardians {
		get { return _guardians; }
	}
	
	/// <summary>
	/// Tutor group "7B" with coordinator "Lee" gives "7B (Lee)". With no group, "Lee" is returned
	/// alone without brackets.
	/// </summary>
	public string DisplayTutorGroup {
		get {
			StringBuilder result = new StringBuilder(100);
			if (TutorGroup.IsSomething() && TutorGroup.Length > 0) {
				result.Append(TutorGroup);
			}
			if (TutorGroupCoordinator.IsSomething() && TutorGroupCoordinator.Length > 0) {
				if (result.Length > 0)
					result.AppendFormat(" ({0})", TutorGroupCoordinator);
				else result.Append(TutorGroupCoordinator);
			}
			return result.ToString();
		}
	}

	/// <summary>
	/// Falls back to YearLevel whenever YearGroup isn't something, even if YearLevel is empty too.
	/// </summary>
	public string DisplayYearGroup {
		get {
			string result;
			if (YearGroup.IsSomething())
				result = YearGroup;
			else result = YearLevel;
			return result;
		}
	}
	
	/// <summary>
	/// The preferred name wins only when it is something and non-empty. PossessifiedDisplayName
	/// applies the same test before calling Utils.Possessify.
	/// </summary>
	public string DisplayName {
	get {
	  	if (PreferredName.IsSomething() && PreferredName.Length > 0)
			return PreferredName;
	  	else  return FirstName;
	}
	}
	
	public string PossessifiedDisplayName {
	get {
	  	if (PreferredName.IsSomething() && PreferredName.Length > 0)
			return Utils.Possessify(PreferredName);
	  	else  return Utils.Possessify(FirstName);
	}
	}
	
    public override SyncFlags ImpactedFlags
    {
    	get {return SyncFlags.Students;}
    }
    #endregion
    #region Database methods
    /// <summary>
    /// Reads 21 columns at indexes 0 to 20, which must follow the select order.
    /// </summary>
    public void LoadData(int forID) {
    
      IDataStatement statement;
      StringBuilder sql = new StringBuilder(600);
      sql.Append("select");
      sql.Append("    LastName,FirstName,PreferredName,DOB,MobilePhone,YearGroup,YearLevel,");
      sql.Append("    House,HouseColor,TutorGroup,TutorGroupCoordinator,HomePhone,BloodType,Allergies,");
      sql.Append("    GeneralInfo,EmailAddress,");
      sql.Append("    TimeTableID,WorkloadThreshold1,WorkloadThreshold2,ContactWarning, AddressID");
      sql.Append("  from tblStudent");
      sql.Append(" where ID = ?");
      statement = dataManager.CreateStatement(sql.ToString());
      if (statement != null) {
        statement.AddParameterWithInt(forID);
        statement.Open();
        statement.ReadRow();
        IsNew = false;
        ID = forID;
        LastName = statement.ColumnString(0);
        FirstName = statement.ColumnString(1);
        PreferredName = statement.ColumnString(2);
        DOB = statement.ColumnDateTime(3);
        MobilePhone = statement.ColumnString(4);
        YearGroup = statement.ColumnString(5);
        YearLevel = statement.ColumnString(6);
        House = statement.ColumnString(7);
        HouseColor = statement.ColumnInt(8);
        TutorGroup = statement.ColumnString(9);
        TutorGroupCoordinator = statement.ColumnString(10);
        HomePhone = statement.ColumnString(11);
        BloodType = statement.ColumnString(12);
        Allergies = statement.ColumnString(13);
        GeneralInfo = statement.ColumnString(14);
        EmailAddress = statement.ColumnString(15);
        TimeTableID = statement.ColumnString(16);
        WorkloadThreshold1 = statement.ColumnInt(17);
        WorkloadThreshold2 = statement.ColumnInt(18);
        ContactWarning = statement.ColumnBool(19);
        AddressID = statement.ColumnInt(20);
        // Only a positive AddressID loads an address, which costs one more query per student.
        if (AddressID > 0) {
          _address = new Address();
          _address.LoadData (AddressID);
        }
        statement.Close();
        // Guardians are queried after the student statement is closed, using the ID assigned
        // above.
        LoadGuardians();
      }
       // Clearing both caches makes CalculateWorkload fetch fresh homework and assignment rows for
       // this ID. These lines run even when no statement was created.
       _homeworkLoad = null;
       _assignmentLoad = null;
       CalculateWorkload();
    }
    
    public void LoadGuardians() {
      string guardianID;
      Guardian guardian;
      IDataStatement statement;
      StringBuilder sql = new StringBuilder(600);
      
      // Each call starts a new list, so loading again replaces the guardians instead of appending
      // duplicates.
      _guardians = new List<Guardian>(2);
      
      sql.Append("select ID from tblGuardian where IsDeleted = 0");
      sql.Append(" and StudentID = ?");
      statement = dataManager.CreateStatement(sql.ToString());
      if (statement != null) {
        statement.AddParameterWithInt(ID);
        statement.Open();
        while (statement.ReadRow() == true) {
          guardianID = statement.ColumnString(0);
          guardian = new Guardian();
          guardian.LoadData(guardianID);
          _guardians.Add(guardian);
        }
        statement.Close();
      } 
    }

    public void SaveData() {
      SaveData(SyncState.Required);
    }

    /// <summary>
    /// As for staff, an NA state is kept and any other state is replaced. The insert binds 22
    /// values with ID first, and the update binds 21 values and then ID for the where clause.
    /// </summary>
    public void SaveData(SyncState syncState) {
      IDataStatement statement;
      StringBuilder sql = new StringBuilder(200);
      
      if (InSync != SyncState.NA) 
      	InSync = syncState;
      if (IsNew) {
        sql.Append("insert into tblStudent (");
        sql.Append("  ID, LastName,FirstName,PreferredName,DOB,");
        sql.Append("  MobilePhone,YearGroup,YearLevel,House,");
        sql.Append("  HouseColor,TutorGroup,TutorGroupCoordinator,HomePhone,");
        sql.Append("  BloodType,Allergies,GeneralInfo,EmailAddress,");
        sql.Append("  TimeTableID,WorkloadThreshold1,WorkloadThreshold2,");
        sql.Append("  ContactWarning,AddressID)");
        sql.Append(" values (?, ?,?,?,?, ?,?,?,?, ?,?,?,?, ?,?,?,?, ?,?,?, ?,?)");
      }
      else {
        sql.Append("update tblStudent set");
        sql.Append("  LastName = ?,FirstName = ?,PreferredName = ?,DOB = ?,");
        sql.Append("  MobilePhone = ?,YearGroup = ?,YearLevel = ?,House = ?,");
        sql.Append("  HouseColor = ?,TutorGroup = ?,TutorGroupCoordinator = ?,HomePhone = ?,");
        sql.Append("  BloodType = ?,Allergies = ?,GeneralInfo = ?,EmailAddress = ?,");
        sql.Append("  TimeTableID = ?,WorkloadThreshold1 = ?,WorkloadThreshold2 = ?,");
        sql.Append("  ContactWarning = ?,AddressID = ?");
        sql.Append("  where ID = ?");
      }
      statement = dataManager.CreateStatement(sql.ToString());
      // Binding is positional, so the AddParameter order must match both column lists. The
      // statement closes even if execution throws, and IsNew is cleared only after a successful
      // write.
      if (statement != null)
      {
		  if (IsNew)
		    statement.AddParameterWithInt(ID);
          statement.AddParameterWithString(LastName);
          statement.AddParameterWithString(FirstName);
          statement.AddParameterWithString(PreferredName);
          statement.AddParameterWithDate(DOB);
          statement.AddParameterWithString(MobilePhone);
          statement.AddParameterWithString(YearGroup);
          statement.AddParameterWithString(YearLevel);
          statement.AddParameterWithString(House);
          statement.AddParameterWithInt(HouseColor);
          statement.AddParameterWithString(TutorGroup);
          statement.AddParameterWithString(TutorGroupCoordinator);
          statement.AddParameterWithString(HomePhone);
          statement.AddParameterWithString(BloodType);
          statement.AddParameterWithString(Allergies);
          statement.AddParameterWithString(GeneralInfo);
          statement.AddParameterWithString(EmailAddress);
          statement.AddParameterWithString(TimeTableID);
          statement.AddParameterWithInt(WorkloadThreshold1);
          statement.AddParameterWithInt(WorkloadThreshold2);
          statement.AddParameterWithBool(ContactWarning);
          statement.AddParameterWithInt(AddressID);
		  if (IsNew == false)
		    statement.AddParameterWithInt(ID);
		  try {
		    statement.ExecuteNonQuery();
		  }	
		  catch(Exception) {
		    throw;
		  }
		  finally {
		    statement.Close();
		  }
          IsNew = false;
      }
    }
    
    /// <summary>
    /// The first result is cached and kept until LoadData clears it, so rows added to the load
    /// table later are not seen.
    /// </summary>
    public List<Workload> HomeworkLoad() {
    	if (_homeworkLoad == null)
    		_homeworkLoad = GatherWorkLoad(TaskType.Homework);
    	return _homeworkLoad;
    }

    public List<Workload> AssignmentLoad() {
    	if (_assignmentLoad == null)
    		_assignmentLoad = GatherWorkLoad(TaskType.Assignment);
    	return _assignmentLoad;
    }
    
    /// <summary>
    /// Maps the task type to tblHomeworkLoad or tblAssignmentLoad. Any other TaskType throws
    /// InvalidOperationException before a query is built.
    /// </summary>
    private List<Workload> GatherWorkLoad(TaskType type) {
      string tableName;
      Workload workload;
      IDataStatement statement;
      
      switch(type) {
      	case TaskType.Homework: tableName = "Homework";
      				break;
      	case TaskType.Assignment: tableName = "Assignment";
      				break;
      	default: throw new InvalidOperationException("Unknown TaskType in Student.GatherWorkload");
      }
      StringBuilder sql = new StringBuilder(500);
      // Rows come back ordered by Due, earliest first.
      sql.Append($"select ID from tbl{tableName}Load where StudentID = ? order by Due");
      statement = MessageBoard.DataManager.CreateStatement(sql.ToString());
      List<Workload> result = new List<Workload>(32);
      if (statement != null) {
        statement.AddParameterWithInt(ID);
        statement.Open();
        while (statement.ReadRow() == true) {
          string strID = statement.ColumnString(0);
          workload = new Workload();
          // Each Workload gets the table name "Homework" or "Assignment" from type.ToString()
          // before its LoadData call, and it starts collapsed.
          workload.TableName = type.ToString();
          workload.LoadData(strID);
          workload.IsExpanded = false;
          result.Add(workload);
        }
        statement.Close();
      }
      return result;
    }
    
    /// <summary>
    /// Returns "???" when no statement can be created. Otherwise the first and last names go
    /// through Utils.FullAndPreferredName with a null preferred name.
    /// </summary>
    public static string CreatorName(int forID) {
      IDataStatement statement;
      string first, last;
      string result = "???";
      
      statement = MessageBoard.DataManager.CreateStatement("select FirstName,LastName from tblStudent where ID = ?");
      if (statement != null) {
		statement.AddParameterWithInt(forID);
		statement.Open();
		statement.ReadRow();
		first = statement.ColumnString(0);
		last = statement.ColumnString(1);
		statement.Close();
		result = Utils.FullAndPreferredName(first, null, last);
      }
      return result;
    }
    
    // Used by the import engine to create or update database contents
    public override void Import(JObject row) {
      // As in the staff import, "D" deletes by ID and returns, "A" inserts, and any other action
      // updates.
      string action = sanitizeString(row, "ACTION");
      int ID = sanitizeInt(row, "ID");
      
      // Delete?
      if (action == "D") {
		dataManager.DeleteRecord(ID, "tblStudent");
		return;
      }
      IsNew = action == "A";
      this.ID = ID;
      LastName = sanitizeString(row, "LastName");
      FirstName = sanitizeString(row, "FirstName");
      PreferredName = sanitizeString(row, "PreferredName");
      DOB = sanitizeDateTime(row, "DOB");
      MobilePhone = sanitizeString(row, "MobilePhone");
      YearGroup = sanitizeString(row, "YearGroup");
      YearLevel = sanitizeString(row, "YearLevelID");
      House = sanitizeString(row, "House");
      HouseColor = sanitizeInt(row, "HouseColor");
      TutorGroup = sanitizeString(row, "TutorGroup");
      TutorGroupCoordinator = sanitizeString(row, "TutorGroupCoordinator");
      HomePhone = sanitizeString(row, "HomePhone");
      BloodType = sanitizeString(row, "BloodType");
      Allergies = sanitizeString(row, "Allergies");
      GeneralInfo = sanitizeString(row, "GeneralInfo");
      EmailAddress = sanitizeString(row, "eMailAddress");
      TimeTableID = sanitizeString(row, "TimeTableID");
      WorkloadThreshold1 = sanitizeInt(row, "workloadThreshold1");
      WorkloadThreshold2 = sanitizeInt(row, "workloadThreshold2");
      IsSelected = sanitizeBool(row, "IsSelected");
      ContactWarning = sanitizeBool(row, "ContactWarning");
      AddressID = sanitizeInt(row, "AddressID");
      // The rating is cast from the row's integer instead of being scored from the loads.
      WorkloadRating = (WorkloadLevel)sanitizeInt(row, "WorkloadRating");

      // Photo
      if (sanitizeBool(row, "IsMyStudent")
      && sanitizeInt(row, "StudentPhotoSize") > 0) {
        // A photo is considered only for rows flagged IsMyStudent with a positive
        // StudentPhotoSize. TimeTableID must already be assigned, because ImageFilename is built
        // from it.
        string localFilename = ImageFilename;
        // The download is queued only when the local path stays inside the photos folder and the
        // file is missing, and it is tagged SyncFlags.Tabs.
        if (StaysInFolder(MessageBoard.FileManager.StudentPhotosPath(), localFilename)
        && !MessageBoard.FileManager.FileExists(localFilename)) {
          string remoteFilename = $"{MessageBoard.School.StudentPhotosPath}{TimeTableID}.jpg";
          FileTransferItem.AddNew(FileTransferItem.Download, remoteFilename, localFilename, SyncFlags.Tabs);
        }
      }
      // Imported rows are saved with SyncState.OK rather than the Required state that a plain
      // SaveData() passes.
      InSync = SyncState.OK;
      SaveData(SyncState.OK);
    }

    // Build a list of all unsynced rows in this table
    public static List<IExportData> AllDataForUpload() {
      // Each unsynced ID gets a full LoadData, which also loads the address, guardians and both
      // workload lists and rescores the rating. No matching rows gives an empty list.
      List<IExportData> result = new List<IExportData>(4);
      IDataManager mgr = MessageBoard.DataManager;
      IDataStatement statement;
      Student row;
      int IDcolumn;

	  string sql = $"select ID from tblStudent where InSync != 1";
	  statement = mgr.CreateStatement(sql);
      if (statement != null) {
        statement.Open();
        while (statement.ReadRow() == true) {
          IDcolumn = statement.ColumnInt(0);
          row = new Student();
          row.LoadData(IDcolumn);
          result.Add(row);
       }
       statement.Close();
      }
      return result;
    }
    
    public Dictionary<string, object> JSONRow() {
    	Dictionary<string, object> result = new Dictionary<string, object>();
    	result.Add("ACTION", "U");
    	result.Add("ID", ID);
		result.Add("PreferredName", PreferredName);
		result.Add("DOB", nullifyDate(DOB));
		result.Add("EmailAddress", EmailAddress);
		result.Add("CoverImage", CoverImage);
		return result;
	}
	#endregion
	
	#region private methods
	
	// True when the given path resolves to a location inside the folder
	private static bool StaysInFolder(string folder, string path) {
		try {
			// Both paths are made absolute first. For example, photos folder "/data/photos/" with
			// TimeTableID "../x" resolves to "/data/x.jpg", which fails the prefix test.
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator keeps a sibling such as "/data/photos2" from matching. Any
			// exception from GetFullPath gives false.
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
				root += Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Path.Combine(".", path) : path);
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
		catch (Exception) {
			return false;
		}
	}
	
	/// <summary>
	/// Each due date scores 8 when before today, 5 when by the next school day, 3 when by the
	/// school day after that, 1 when within seven days, and 0 when later. Boundaries fall at
	/// midnight, so with today Monday an item due Tuesday 09:00 scores 3.
	/// </summary>
	private void CalculateWorkload() {
		DateTime now = DateTime.Today;
		DateTime tomorrow = DetermineTheNextDay(now);
		DateTime upcoming = DetermineTheNextDay (tomorrow);
		DateTime week = now.AddDays(7);
		int sum = 0;
		
		foreach(Workload w in HomeworkLoad()) {
			if (w.Due < now)
				sum += 8;
			else if (w.Due <= tomorrow) 
				sum += 5;
			else if (w.Due <= upcoming)
				sum += 3;
			else if (w.Due <= week)
				sum += 1;
		}
		foreach(Workload w in AssignmentLoad()) {
			if (w.Due < now)
				sum += 8;
			else if (w.Due <= tomorrow) 
				sum += 5;
			else if (w.Due <= upcoming)
				sum += 3;
			else if (w.Due <= week)
				sum += 1;
		}
		// For example, on a Thursday tomorrow is Friday and upcoming is Monday. Items due at
		// midnight Wednesday (8), Friday (5) and Monday (3) sum to 16, which is Medium with
		// thresholds 10 and 20. When both thresholds are 0, every sum rates Heavy.
		if (sum < WorkloadThreshold1)
			WorkloadRating = WorkloadLevel.Light;
		else if (sum < WorkloadThreshold2)
			WorkloadRating = WorkloadLevel.Medium;
		else WorkloadRating = WorkloadLevel.Heavy;
	}
	
	/// <summary>
	/// Friday moves to Monday (+3) and Saturday moves to Monday (+2). Every other day, Sunday
	/// included, moves forward one day, and the time of day is kept.
	/// </summary>
	private DateTime DetermineTheNextDay(DateTime fromDate) {
		DayOfWeek day = fromDate.DayOfWeek;
		DateTime result;
		switch (day) {
			case DayOfWeek.Friday:
					result = fromDate.AddDays(3);
					break;
			case DayOfWeek.Saturday:
					result = fromDate.AddDays(2);
					break;
			default:
					result = fromDate.AddDays(1);
					break;
		}
		return result;
	}

	public static List<object> StudentYearLevels() {
		List<object> result = new List<object>(7);
		return result;
	}
    #endregion
  }
}
