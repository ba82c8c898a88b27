/*
 * Represents a calendar in tblCalendarType: loads, edits, saves and soft-deletes it, and exchanges
 * rows with the sync import and upload. A snapshot of Description, DisplayColor and IsSelected,
 * taken by SaveState after LoadNew or LoadData, backs IsDirty, IsComplete and RestoreData. Static
 * helpers turn a DisplayColor of 1 to 9 into colour strings and localized names, and build
 * calendar lists through RetrieveList. BuildCalendarsFilter turns the selected calendars into an
 * SQL fragment on MessageBoard.CalendarsFilter and sets two static flags. IsSelected stays local:
 * import keeps the stored value and JSONRow never sends it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    public class CalendarType : App4ImportObject, IExportData
    {
        /// <summary>
        /// Set only by BuildCalendarsFilter, so both flags reflect the selection as of its last
        /// call.
        /// </summary>
        private static bool xHasCalendarsSelected;
        private static bool xHasCalendarsFilter;

        public static bool HasCalendarsSelected
        {
            get { return CalendarType.xHasCalendarsSelected; }
        }

        public static bool HasCalendarsFilter
        {
            get { return CalendarType.xHasCalendarsFilter; }
        }

        public bool IsNew { get; set; }
        public bool IsDeleted { get; set; }
        public string ID { get; set; }
        public string Description { get; set; }
        public int DisplayColor { get; set; }
        public int CreatorID { get; set; }
        public DateTime CreatedOn { get; set; }
        public bool IsSelected { get; set; }
        public SyncState InSync { get; set; }

        /// <summary>
        /// Snapshot fields filled by SaveState and compared by IsDirty; only these three properties
        /// count as edits.
        /// </summary>
        private string zDescription;
        private int zDisplayColor;
        private bool zIsSelected;

        public override SyncFlags ImpactedFlags
        {
            // Changes to calendars report the Calendar area as affected.
            get {return SyncFlags.Calendar;}
        }

        public bool IsOwner
        {
            // Compares against CurrentUser.UserID, whereas PersonalCalendarsList filters on
            // CurrentPerson.ID.
            get { return CreatorID == MessageBoard.CurrentUser.UserID; }
        }

        public string TextColor
        {
            get {
                return CalendarType.TextColour(DisplayColor);
            }
        }

        public string BackgroundColor
        {
            get {
                return CalendarType.BackgroundColour(DisplayColor);
            }
        }

        /// <summary>
        /// Prepares an unsaved calendar. A DisplayColor of 0 fails the colour check in IsValid
        /// until a colour is chosen, and the closing SaveState makes IsDirty false at first. InSync
        /// New makes the first save insert the row and makes JSONRow send A.
        /// </summary>
        public void LoadNew()
        {
            IsNew = true;
            ID = Utils.NewID();
            Description = "";
            DisplayColor = 0;
            CreatorID = MessageBoard.CurrentUser.UserID;
            CreatedOn = DateTime.Now;
            InSync = SyncState.New;
            IsDeleted = false;
            IsSelected = true;
            SaveState();
        }

        /// <summary>
        /// Reads the columns by position, then snapshots the loaded values, so IsDirty compares
        /// later edits against what is stored.
        /// </summary>
        public void LoadData( string forID )
        {
            IDataStatement statement;

            StringBuilder sb = new StringBuilder(120);
            sb.Append("select");
            sb.Append("    IsDeleted,Description,DisplayColor,CreatorID,CreatedOn,IsSelected,InSync");
            sb.Append("  from tblCalendarType");
            sb.Append(" where ID = ?");

            statement = dataManager.CreateStatement(sb.ToString());
            if( statement != null ) {
                statement.AddParameterWithString(forID);
                statement.Open();
                statement.ReadRow();

                IsNew = false;
                ID = forID;
                IsDeleted = statement.ColumnBool(0);
                Description = statement.ColumnString(1);
                DisplayColor = statement.ColumnInt(2);
                CreatorID = statement.ColumnInt(3);
                CreatedOn = statement.ColumnDateTime(4);
                IsSelected = statement.ColumnBool(5);
                InSync = (SyncState)statement.ColumnInt(6);
                statement.Close();
                SaveState();
            }
        }

        /// <summary>
        /// Only Description goes through dataManager.Clone; the int and the bool are value types
        /// and are copied on assignment.
        /// </summary>
        private void SaveState()
        {
            zDescription = dataManager.Clone(Description);
            zDisplayColor = DisplayColor;
            zIsSelected = IsSelected;
        }

        /// <summary>
        /// Returns the three tracked properties to the last snapshot; any other edited properties
        /// keep their new values.
        /// </summary>
        public void RestoreData()
        {
            Description = dataManager.Clone(zDescription);
            DisplayColor = zDisplayColor;
            IsSelected = zIsSelected;
        }

        public void SaveData()
        {
            SaveData(SyncState.Required);
        }

        /// <summary>
        /// A New row keeps InSync New, so JSONRow still produces A; every other row takes
        /// syncState. The positional placeholders put ID first for the insert and last for the
        /// update's where clause.
        /// </summary>
        public void SaveData(SyncState syncState)
        {
            IDataStatement statement;

            StringBuilder sb = new StringBuilder(200);

            if( InSync != SyncState.New ) {
                InSync = syncState;
            }
            if( IsNew ) {
                sb.Append("insert into tblCalendarType (");
                sb.Append("  ID, IsDeleted,Description,DisplayColor,CreatorID,");
                sb.Append("  CreatedOn,IsSelected,InSync)");
                sb.Append(" values (?, ?,?,?,?, ?,?,?)");
            }
            else {
                sb.Append("update tblCalendarType set");
                sb.Append("  IsDeleted = ?,Description = ?,DisplayColor = ?,CreatorID = ?,");
                sb.Append("  CreatedOn = ?,IsSelected = ?,InSync = ?");
                sb.Append("  where ID = ?");
            }

            statement = dataManager.CreateStatement(sb.ToString());
            if( statement != null  ) {
                if( IsNew ) {
                    statement.AddParameterWithString(ID);
                }
                statement.AddParameterWithBool(IsDeleted);
                statement.AddParameterWithString(Description);
                statement.AddParameterWithInt(DisplayColor);
                statement.AddParameterWithInt(CreatorID);
                statement.AddParameterWithDateTime(CreatedOn);
                statement.AddParameterWithBool(IsSelected);
                statement.AddParameterWithInt((int)InSync);
                if( !IsNew ) {
                    statement.AddParameterWithString(ID);
                }

                try {
                    statement.ExecuteNonQuery();
                } catch( Exception ) {
                    // The exception is rethrown unchanged after Close runs in finally, and IsNew
                    // keeps its value.
                    throw;
                } finally {
                    statement.Close();
                }
                IsNew = false;
            }
        }

        /// <summary>
        /// Writes only IsSelected and leaves InSync and the snapshot untouched, so toggling
        /// selection alone does not change whether AllDataForUpload picks the row.
        /// </summary>
        public void SaveSelectionState()
        {
            IDataStatement statement;
            string sql = "update tblCalendarType set IsSelected = ? where ID = ?";

            statement = dataManager.CreateStatement(sql);
            if( statement != null ) {
                statement.AddParameterWithBool(IsSelected);
                statement.AddParameterWithString(ID);
                statement.ExecuteNonQuery();
                statement.Close();
            }
        }

        public void Delete()
        {
            Delete(ID);
        }

        /// <summary>
        /// Soft delete: the row stays, with IsDeleted 1 and InSync 2, so AllDataForUpload (InSync
        /// != 1) still finds it and JSONRow sends it as D. Import uses this same path for server D
        /// actions.
        /// </summary>
        public static void Delete( string forID )
        {
            IDataStatement statement;
            IDataManager dataManager = MessageBoard.DataManager;

            statement = dataManager.CreateStatement("update tblCalendarType set IsDeleted = 1, InSync = 2 where ID = ?");
            if( statement != null ) {
                statement.AddParameterWithString(forID);
                statement.ExecuteNonQuery();
                statement.Close();
            }
        }

        // ** Validation Methods **
        public Boolean IsComplete
        {
            // True only when both checks pass and something differs from the snapshot; a valid
            // calendar with no edits is not complete.
            get {
                Boolean result = false;

                if( IsValid(DataItem.CalendarType_Description) && IsValid(DataItem.CalendarType_Color) ) {
                    result = IsDirty();
                }
                return result;
            }
        }

        /// <summary>
        /// Items other than the two calendar ones return true. The colour check accepts any
        /// positive value, while HasDisplayColor also caps it at 9.
        /// </summary>
        public Boolean IsValid(DataItem item)
        {
            Boolean result = true;

            switch( item ) {
                case( DataItem.CalendarType_Description ) :
                    result = Description.IsSomething();
                    break;
                case( DataItem.CalendarType_Color) :
                    result = DisplayColor > 0;
                    break;
            }
            return result;
        }

        public Boolean IsDirty()
        {
            Boolean result = true;

            // String == compares contents, so an edit that is typed back to the original value
            // counts as clean.
            if( Description == zDescription && DisplayColor == zDisplayColor && IsSelected == zIsSelected ) {
                result = false;
            }
            return result;
        }

        public Boolean HasDisplayColor
        {
            get {
                return ( DisplayColor > 0 && DisplayColor <= 9 );
            }
        }

        public Boolean CanDelete
        {
            get {
                // IDs ending in CP or starting with CF, and unsaved calendars, can never be
                // deleted.
                if( ID.EndsWith("CP") || ID.StartsWith("CF") || IsNew ) {
                    return false;       // Don't allow these to be deleted
                }
                return true;
            }
        }

        /// <summary>
        /// Each of the three colour tables maps 1 to 9 to its own string and sends any other value,
        /// including 0 and negatives, to its default entry.
        /// </summary>
        public static string Color( int displayColor )
        {
            string result;

            switch( displayColor ) {
                case (1) :
                    result = "#FF174FDE";
                    break;
                case (2) :
                    result = "#FFFF0000";
                    break;
                case (3) :
                    result = "#FF15B519";
                    break;
                case (4) :
                    result = "#FFB24B97";
                    break;
                case (5) :
                    result = "#FFC78023";
                    break;
                case (6) :
                    result = "#FF23C793";
                    break;
                case (7) :
                    result = "#FF7ED2F8";
                    break;
                case (8) :
                    result = "#FFFFF200";
                    break;
                case (9) :
                    result = "#FF826959";
                    break;
                default :
                    result = "#FF444444";
                    break;
            }
            return result;
        }

        public static string BackgroundColour( int displayColor )
        {
            string result;

            switch( displayColor ) {
                case (1) :
                    result = "#40174FDE";
                    break;
                case (2) :
                    result = "#4CFF0000";
                    break;
                case (3) :
                    result = "#4015B519";
                    break;
                case (4) :
                    result = "#40B24B97";
                    break;
                case (5) :
                    result = "#40C78023";
                    break;
                case (6) :
                    result = "#4023C793";
                    break;
                case (7) :
                    result = "#407ED2F8";
                    break;
                case (8) :
                    result = "#59FFF200";
                    break;
                case (9) :
                    result = "#40826959";
                    break;
                default :
                    result = "#40444444";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The TextColor property uses this table and BackgroundColor uses BackgroundColour;
        /// neither property uses Color.
        /// </summary>
        public static string TextColour( int displayColor )
        {
            string result;

            switch( displayColor ) {
                case (1) :
                    result = "#FF0F3187";
                    break;
                case (2) :
                    result = "#FF8A1212";
                    break;
                case (3) :
                    result = "#FF0E5D0C";
                    break;
                case (4) :
                    result = "#FF771271";
                    break;
                case (5) :
                    result = "#FF935D16";
                    break;
                case (6) :
                    result = "#FF0F6D4F";
                    break;
                case (7) :
                    result = "#FF1C8FC3";
                    break;
                case (8) :
                    result = "#FF716B03";
                    break;
                case (9) :
                    result = "#FF504239";
                    break;
                default :
                    result = "#FF323232";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds a resource key and returns its localized text: for example, 3 gives
        /// CalendarType.Color3, while 0 or 12 gives CalendarType.ColorX.
        /// </summary>
        public static string ColorName( int displayColor )
        {
            ILocalize localize = MessageBoard.Localized;
            string result;

            if( displayColor >= 1 && displayColor <= 9 ) {
                result = string.Format("CalendarType.Color{0}",displayColor);
            }
            else {
                result = "CalendarType.ColorX";
            }
            return localize.Item(result);
        }


        /// <summary>
        /// Non-deleted calendars created by the current person, ordered by Description; ID is an
        /// int, so formatting it into the SQL yields a plain number.
        /// </summary>
        public static List<CalendarType> PersonalCalendarsList() {
            int ID;
            string SQL;

            ID = MessageBoard.CurrentPerson.ID;
            SQL = string.Format("select ID from tblCalendarType where IsDeleted = 0 and CreatorID = {0} order by Description",ID);
            return RetrieveList(SQL);
        }

        public static List<CalendarType> SchoolCalendarsList() {
            int ID;
            string SQL;

            ID = MessageBoard.CurrentPerson.ID;
            // Non-deleted calendars whose CreatorID is -1, ordered by Description.
            SQL = "select ID from tblCalendarType where IsDeleted = 0 and CreatorID = -1 order by Description";
            return RetrieveList(SQL);
        }

        public static string CalendarsFilterTitle
        {
            get {
                ILocalize localize = MessageBoard.Localized;

                string calendars = localize.Item("DiaryVC.btnCalendars");
                string filter = localize.Item("Filter");

                return string.Format("{0} {1}",calendars,filter);
            }
        }

        /// <summary>
        /// Quotes each selected ID and joins them with commas. With calendars A, B and C: selecting
        /// only A gives = 'A', selecting A and C gives in ('A','C'), and selecting all three gives
        /// a null filter with HasCalendarsFilter false. With none selected, HasCalendarsSelected is
        /// false while HasCalendarsFilter stays true; an empty list makes both flags false.
        /// </summary>
        public static void BuildCalendarsFilter()
        {
            StringBuilder sb = new StringBuilder(100);
            string filter;
            int selectedCount = 0;

            List<CalendarType> list = CalendarType.CalendarTypeList();
            foreach (CalendarType item in list) {
                if( item.IsSelected ) {
                    selectedCount++;
                    if( sb.Length > 0 ) {
                        sb.Append(",");
                    }
                    sb.Append("'");
                    sb.Append(item.ID);
                    sb.Append("'");
                }
            }
            CalendarType.xHasCalendarsSelected = selectedCount > 0;
            CalendarType.xHasCalendarsFilter = !(selectedCount == list.Count );
            if( CalendarType.xHasCalendarsFilter ) {
                if( selectedCount == 1 ) {
                    filter = "= " + sb.ToString();
                }
                else {
                    filter = "in (" + sb.ToString() + ")";
                }
            }
            else {
                CalendarType.xHasCalendarsFilter = false;
                filter = null;
            }
            MessageBoard.CalendarsFilter = filter;
        }

        /// <summary>
        /// Ordered by CreatorID first, so calendars from one creator sit together, and then by
        /// Description.
        /// </summary>
        public static List<CalendarType> CalendarTypeList() {
            return RetrieveList("select ID from tblCalendarType where IsDeleted = 0 order by CreatorID, Description");
        }

        /// <summary>
        /// The SQL must return the calendar ID in its first column; each row is then loaded with
        /// its own LoadData query. If no statement can be created, an empty list is returned.
        /// </summary>
        public static List<CalendarType> RetrieveList(string SQL) {
            List<CalendarType> list = new List<CalendarType>(16);
            CalendarType instance;
            IDataStatement statement;
            string ID;

            statement = MessageBoard.DataManager.CreateStatement(SQL);
            if( statement != null ) {
                statement.Open();
                while( statement.ReadRow() ) {
                    ID = statement.ColumnString(0);
                    instance = new CalendarType();
                    instance.LoadData(ID);
                    list.Add(instance);
                }
                statement.Close();
            }
            return list;
        }

        public override void Import( JObject row )
        {
            string action;
            string id;

            action = sanitizeString(row,"ACTION");
            id = sanitizeString(row,"ID");
            // D goes through the soft Delete rather than removing the row, so the local row stays
            // with IsDeleted set.
            if( action == "D" ) {
                CalendarType.Delete(id);
                return;
            }
            IsNew  = (action == "A");
            ID = id;
            IsDeleted = sanitizeBool(row,"IsDeleted");
            Description = sanitizeString(row,"Description");
            DisplayColor = sanitizeInt(row,"DisplayColor");
            CreatorID = sanitizeInt(row,"CreatorID");
            CreatedOn = sanitizeDateTime(row,"CreatedOn");
            InSync = SyncState.OK;

            // The server row carries no IsSelected: a new calendar starts selected, and an
            // existing one keeps its stored value. That value is read through a second instance so
            // this object's imported fields are not overwritten.
            if( IsNew ) {
                IsSelected = true;
            }
            else {
                CalendarType item = new CalendarType();
                item.LoadData(ID);
                IsSelected = item.IsSelected;
            }
            SaveData(SyncState.OK);
        }

        /// <summary>
        /// Picks rows whose InSync is not 1, soft-deleted ones included, and loads each one with
        /// LoadData.
        /// </summary>
        public static List<IExportData> AllDataForUpload() {
            List<IExportData> list = new List<IExportData>(4);
            IDataManager dm = MessageBoard.DataManager;
            IDataStatement statement;
            CalendarType instance;
            string s;

            string sql = string.Format("select ID from {0} where InSync != 1","tblCalendarType");
            statement = dm.CreateStatement(sql);
            if( statement != null ) {
                statement.Open();
                while( statement.ReadRow() ) {
                    s = statement.ColumnString(0);
                    instance = new CalendarType();
                    instance.LoadData(s);
                    list.Add(instance);
                }
                statement.Close();
            }
            return list;
        }

        public Dictionary<String,object> JSONRow() {
            Dictionary<String,object> row = new Dictionary<String,object>(9);
            string action;

            // Deleted rows send only ACTION and ID. Others send the data columns, with A while
            // InSync is New and U otherwise; CreatedOn goes as formatAnsiDateTime text, and
            // IsSelected is never sent.
            if( IsDeleted ) {
                action = "D";
            }
            else {
                if( InSync == SyncState.New ) {
                    action = "A"; // Add New Row
                }
                else {
                    action = "U"; // Update Existing Row
                }
                row.Add("IsDeleted",IsDeleted);
                row.Add("Description",Description);
                row.Add("DisplayColor",DisplayColor);
                row.Add("CreatorID",CreatorID);
                row.Add("CreatedOn",CreatedOn.formatAnsiDateTime());
            }
            row.Add("ACTION",action);
            row.Add("ID",ID);
            return row;
        }
    }
}
