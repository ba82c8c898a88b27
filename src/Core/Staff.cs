/*
 * Staff wraps one tblStaff row. LoadData reads it by ID, and SaveData inserts or updates it
 * depending on IsNew. Import applies one JSON row by deleting, adding or updating it, then queues
 * downloads of the cover image and timetable PDF when they are missing locally. AllDataForUpload
 * loads every row whose InSync column isn't 1 into a new Staff, and JSONRow reduces one to the
 * dictionary that is uploaded. The name properties build text for students and parents, and
 * StaysInFolder checks that imported file names resolve inside their target folder.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lanvoza.Core
{
  public class Staff : Person, IExportData
  {
    public Staff() { }
    /// <summary>
    /// Reports eight sync areas as touched by a staff record: timetable, messages, calendar,
    /// homework, assignments, home, students and settings.
    /// </summary>
    public override SyncFlags ImpactedFlags
    {
    	get {
    	  SyncFlags flags = SyncFlags.Timetable | SyncFlags.Messages
    	  | SyncFlags.Calendar | SyncFlags.Homework | SyncFlags.Assignments;
    	  flags = flags | SyncFlags.Home | SyncFlags.Students | SyncFlags.Settings;
          return flags;
    	}
    }

    #region Public Properties

    public string Title { get; set; }
    
    /// <summary>
    /// A preferred name is used alone. Otherwise the title is used, or the first name when there is
    /// no title, followed by the last name. Title "Ms", FirstName "Ana" and LastName "Ruiz" give
    /// "Ms Ruiz", and with no title they give "Ana Ruiz"; the space is added only when something
    /// comes before the last name.
    /// </summary>
    public string NameForStudent
    {
    	get {
    		StringBuilder result = new StringBuilder(100);
    		if (PreferredName.HasContent())
    			result.Append(PreferredName);
    		else {
    			if (Title.HasContent()) 
    				result.Append(Title);
    			else if (FirstName.HasContent())
    				result.Append(FirstName);
    			if (LastName.HasContent()) {
    				if (result.Length > 0)
    					result.Append(" ");
    				result.Append(LastName);
    			}
    		}
    		return result.ToString();
    	}
    }
    
    /// <summary>
    /// Joins title, first name and last name with single spaces and skips parts without content, so
    /// "Ms", "Ana", "Ruiz" gives "Ms Ana Ruiz". A missing title gives "Ana Ruiz" with no leading
    /// space. Unlike NameForStudent, the preferred name is never used.
    /// </summary>
    public string NameForParent
    {
    	get {
    		StringBuilder result = new StringBuilder(100);
    		if (Title.HasContent())
    			result.Append(Title);
			if (FirstName.HasContent()) {
				if (result.Length > 0)
					result.Append(" ");
				result.Append(FirstName);
			}
			if (LastName.HasContent()) {
				if (result.Length > 0)
					result.Append(" ");
				result.Append(LastName);
			}
    		return result.ToString();
    	}
    }
    
    /// <summary>
    /// Passes the preferred name through Utils.Possessify, or the first name when the preferred
    /// name has no content.
    /// </summary>
    public string DisplayName
    {
    	get {
    		if (PreferredName.HasContent())
    			return Utils.Possessify(PreferredName);
    		else return Utils.Possessify(FirstName);
    	}
    }

    #endregion

    #region Database methods

    /// <summary>
    /// Reads 22 columns for one ID. The column indexes 0 to 21 below must follow the order of the
    /// select list, so adding a column means renumbering every read after it.
    /// </summary>
    public void LoadData(int forID) {
      IDataStatement statement;
      StringBuilder sql = new StringBuilder(250);
      sql.Append("select Title,FirstName,LastName,PreferredName");
      sql.Append(",InSync,CoverImage,DOB,MobilePhone,HomePhone,BloodType,Allergies,GeneralInfo,EmailAddress,");
      sql.Append(" TimetablePDF,TimetableStartingDay,DaysInTimeTable,PeriodsPerDay,HasMorningRecess,");
      sql.Append(" HasLunch,HasAfternoonRecess,PeriodNoOffset,ShowPeriodZero");
      sql.Append("  from tblStaff");
      sql.Append(" where ID = ?");

      statement = dataManager.CreateStatement(sql.ToString());
      if (statement != null) {
        statement.AddParameterWithInt(forID);
        statement.Open();
        // When no row matches, every property keeps its earlier value and IsNew is unchanged, but
        // the statement is still closed and SaveState still runs.
        if (statement.ReadRow() == true) {
          IsNew = false;
          ID = forID;
          Title = statement.ColumnString(0);
          FirstName = statement.ColumnString(1);
          LastName = statement.ColumnString(2);
          PreferredName = statement.ColumnString(3);
          InSync = (SyncState)statement.ColumnInt(4);
          CoverImage = statement.ColumnString(5);
          DOB = statement.ColumnDateTime(6);
          MobilePhone = statement.ColumnString(7);
          HomePhone = statement.ColumnString(8);
          BloodType = statement.ColumnString(9);
          Allergies = statement.ColumnString(10);
          GeneralInfo = statement.ColumnString(11);
          EmailAddress = statement.ColumnString(12);
          TimetablePDF = statement.ColumnString(13);
          // The stored integer is cast straight to DayOfWeek, where 0 is Sunday and 6 is Saturday.
          TimetableStartingDay = (DayOfWeek)statement.ColumnInt(14);
          DaysInTimeTable = statement.ColumnInt(15);
          PeriodsPerDay = statement.ColumnInt(16);
          HasMorningRecess = statement.ColumnBool(17);
          HasLunch = statement.ColumnBool(18);
          HasAfternoonRecess = statement.ColumnBool(19);
          PeriodNoOffset = statement.ColumnInt(20);
          ShowPeriodZero = statement.ColumnBool(21);
        }
        statement.Close();
        SaveState();
      }
    }
    
    public void SaveData() {
    	SaveData(SyncState.Required);
    }

    public void SaveData(SyncState syncState) {
      IDataStatement statement;
      StringBuilder sql = new StringBuilder(5616);
      // A record in SyncState.NA keeps that state; any other state is replaced by the requested
      // one, which is Required when the parameterless overload is used.
      if (InSync != SyncState.NA)
        InSync = syncState;
      // The insert lists ID first, followed by 22 more columns, for 23 placeholders. The update
      // sets the same 22 columns and puts ID in the where clause. This is why ID is bound first
      // for an insert and last for an update.
      if (IsNew) {
        sql.Append("insert into tblStaff (");
        sql.Append("  ID, Title,FirstName,LastName,PreferredName");
        sql.Append(" ,CoverImage,DOB,");
        sql.Append("  MobilePhone,HomePhone,BloodType,Allergies,");
        sql.Append("  GeneralInfo,EmailAddress,TimetablePDF,");
        sql.Append("  TimetableStartingDay,DaysInTimeTable,PeriodsPerDay,");
        sql.Append("  HasMorningRecess,HasLunch,HasAfternoonRecess,PeriodNoOffset,");
        sql.Append("  ShowPeriodZero,InSync");
        sql.Append(") values (?, ?,?,?,?, ?,?, ?,?,?,?, ?,?,?, ?,?,?, ?,?,?,?, ?,?)");
      }
      else {
        sql.Append("update tblStaff set");
        sql.Append("  Title = ?,FirstName = ?,LastName = ?,PreferredName = ?");
        sql.Append(" ,CoverImage = ?,DOB = ?,");
        sql.Append("  MobilePhone = ?,HomePhone = ?,BloodType = ?,Allergies = ?,");
        sql.Append("  GeneralInfo = ?,EmailAddress = ?,TimetablePDF = ?,");
        sql.Append("  TimetableStartingDay = ?,DaysInTimeTable = ?,PeriodsPerDay = ?,");
        sql.Append("  HasMorningRecess = ?,HasLunch = ?,HasAfternoonRecess = ?,PeriodNoOffset = ?,");
        sql.Append("  ShowPeriodZero = ?,InSync = ?");
        sql.Append(" where ID = ?");
      }
      statement = dataManager.CreateStatement(sql.ToString());
      // Parameters are positional, so the AddParameter calls must keep exactly the column order of
      // both statements. If CreateStatement returns null, nothing is written and IsNew stays as it
      // was.
      if (statement != null) {
      	if (IsNew)
      		statement.AddParameterWithInt(ID);
        statement.AddParameterWithString(Title);
        statement.AddParameterWithString(FirstName);
        statement.AddParameterWithString(LastName);
        statement.AddParameterWithString(PreferredName);
        statement.AddParameterWithString(CoverImage);
        statement.AddParameterWithDate(DOB);
        statement.AddParameterWithString(MobilePhone);
        statement.AddParameterWithString(HomePhone);
        statement.AddParameterWithString(BloodType);
        statement.AddParameterWithString(Allergies);
        statement.AddParameterWithString(GeneralInfo);
        statement.AddParameterWithString(EmailAddress);
        statement.AddParameterWithString(TimetablePDF);
        statement.AddParameterWithInt((int)TimetableStartingDay);
        statement.AddParameterWithInt(DaysInTimeTable);
        statement.AddParameterWithInt(PeriodsPerDay);
        statement.AddParameterWithBool(HasMorningRecess);
        statement.AddParameterWithBool(HasLunch);
        statement.AddParameterWithBool(HasAfternoonRecess);
        statement.AddParameterWithInt(PeriodNoOffset);
        statement.AddParameterWithBool(ShowPeriodZero);
        statement.AddParameterWithInt((int)InSync);
		if (IsNew == false)
			statement.AddParameterWithInt(ID);
        // The statement is closed whether or not execution throws. On failure the exception
        // propagates, and the lines that clear IsNew and call SaveState are not reached.
        try {
			statement.ExecuteNonQuery();
        }
        catch(Exception) {
          throw;
        }
        finally {
          statement.Close();
        }
        // Clearing IsNew after a successful write makes the next SaveData issue an update instead
        // of a second insert.
        IsNew = false;
        SaveState();
      }
    }
    
    // Used by the import engine to create or update database contents
    public override void Import(JObject row) {
      // ACTION "D" deletes the row by ID and stops. "A" makes SaveData insert, and any other value
      // makes it update. The local ID hides the property, which is why this.ID is used to assign
      // it.
      string action = sanitizeString(row, "ACTION");
      int ID = sanitizeInt(row, "ID");
      
      // Delete?
      if (action == "D") {
		dataManager.DeleteRecord(ID, "tblStaff");
		return;
      }
      IsNew = action == "A";
      this.ID = ID;

      Title = sanitizeString(row, "Title");
      FirstName = sanitizeString(row, "FirstName");
      LastName = sanitizeString(row, "LastName");
      PreferredName = sanitizeString(row, "PreferredName");
      // Imported rows are written with SyncState.OK instead of the Required state that a plain
      // SaveData() would set.
      InSync = SyncState.OK;
      CoverImage = sanitizeString(row, "CoverImage");
      DOB = sanitizeDateTime(row, "DOB");
	  MobilePhone = sanitizeString(row, "MobilePhone");
	  HomePhone = sanitizeString(row, "HomePhone");
	  BloodType = sanitizeString(row, "BloodType");
	  Allergies = sanitizeString(row, "Allergies");
      GeneralInfo = sanitizeString(row, "GeneralInfo");
      EmailAddress = sanitizeString(row, "EmailAddress");
      TimetablePDF = sanitizeString(row, "TimetablePDF");
      TimetableStartingDay = (DayOfWeek)sanitizeInt(row, "TimetableStartingDay");
      DaysInTimeTable = sanitizeInt(row, "DaysInTimeTable");
      PeriodsPerDay = sanitizeInt(row, "PeriodsPerDay");
      HasMorningRecess = sanitizeBool(row, "HasMorningRecess");
      HasLunch = sanitizeBool(row, "HasLunch");
      HasAfternoonRecess = sanitizeBool(row, "HasAfternoonRecess");
      PeriodNoOffset = sanitizeInt(row, "PeriodNoOffset");
      ShowPeriodZero = sanitizeBool(row, "ShowPeriodZero");

      // The row is stored before any file checks run. When the imported ID equals
      // MessageBoard.CurrentUser.UserID, this instance becomes MessageBoard.CurrentTeacher.
      SaveData(SyncState.OK);
	  if (MessageBoard.CurrentUser.UserID == ID)
		MessageBoard.CurrentTeacher = this;
	  
      string localFilename, remoteFilename;
      // Cover Image
      if (CoverImage != null) {
        // A cover download is queued only when the name is set, resolves inside
        // FileManager.UserPath() and isn't already there. It is fetched from the school's
        // CoverPath and tagged SyncFlags.HomeImage.
        localFilename = $"{FileManager.UserPath()}{CoverImage}";
        if (StaysInFolder(FileManager.UserPath(), localFilename) && !FileManager.FileExists(localFilename)) {
          remoteFilename = $"{MessageBoard.School.CoverPath}{CoverImage}";
          FileTransferItem.AddNew(FileTransferItem.Download, remoteFilename, localFilename, SyncFlags.HomeImage);
         }
      }
      // Timetable
      if (TimetablePDF != null) {
        // The timetable PDF follows the same rule against FileManager.UserCachePath(). It is
        // fetched from the timetables subfolder of the school's ImagePath and tagged
        // SyncFlags.Timetable.
        localFilename = $"{FileManager.UserCachePath()}{TimetablePDF}";
        if (StaysInFolder(FileManager.UserCachePath(), localFilename) && !FileManager.FileExists(localFilename)) {
          remoteFilename = $"{MessageBoard.School.ImagePath}timetables/{TimetablePDF}";
          FileTransferItem.AddNew(FileTransferItem.Download, remoteFilename, localFilename, SyncFlags.Timetable);
         }
      }
    }
    
    // True when the given path resolves to a location inside the folder
    private static bool StaysInFolder(string folder, string path) {
      try {
        // Both paths are made absolute, so ".." segments are resolved. For example, folder
        // "/data/user/" with name "../x.pdf" resolves to "/data/x.pdf", which lacks the root
        // prefix, so the result is false.
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        // The trailing separator stops a sibling such as "/data/username" from matching a root of
        // "/data/user".
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
          root += Path.DirectorySeparatorChar;
        // An empty folder stands for the current directory, so the path is resolved against "." to
        // match.
        string full = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Path.Combine(".", path) : path);
        // The prefix test ignores case. Any exception from GetFullPath, such as one caused by an
        // invalid character, makes the result false.
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
      }
      catch (Exception) {
        return false;
      }
    }

    // Build a list of all unsynced rows in this table
    public static List<IExportData> AllDataForUpload() {
      // Each matching ID is loaded into a fresh Staff by a separate LoadData query. An empty
      // result or a null statement gives an empty list, and 4 is only the starting capacity.
      List<IExportData> result = new List<IExportData>(4);
      IDataManager mgr = MessageBoard.DataManager;
      IDataStatement statement;
      Staff row;
      int IDcolumn;

	  string sql = $"select ID from tblStaff where InSync != 1";
	  statement = mgr.CreateStatement(sql);
      if (statement != null) {
        statement.Open();
        while (statement.ReadRow() == true) {
          IDcolumn = statement.ColumnInt(0);
          row = new Staff();
          row.LoadData(IDcolumn);
          result.Add(row);
       }
       statement.Close();
      }
      return result;
    }
    
    public Dictionary<string, object> JSONRow() {
    	Dictionary<string, object> result = new Dictionary<string, object>();
    	// The action is always "U", sent with just the ID, preferred name, cover image, DOB
    	// through nullifyDate and email address; other fields are not included.
    	result.Add("ACTION", "U");
    	result.Add("ID", ID);
		result.Add("PreferredName", PreferredName);
		result.Add("CoverImage", CoverImage);
		result.Add("DOB", nullifyDate(DOB));
		result.Add("EmailAddress", EmailAddress);
		return result;
	}
    #endregion
  }
}
