/*
 * Represents one row of tblNote. A note can be created with LoadNew or read with LoadData, then
 * edited and written back by SaveData, which inserts or updates depending on IsNew. Both load
 * paths end in SaveState, which records a snapshot of class, recipients, title and body so that
 * IsDirty and IsComplete can tell whether anything was edited. Deleting a note only flags the row,
 * and JSONRow then exports it as a "D" action. Import writes rows received from the server with an
 * OK sync state, while AllDataForUpload gathers every row not yet at sync state 1 for export.
 * Notes that have ForStudents set are listed separately from those with a null ForStudents, which
 * are further split by whether they have been read.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace Lanvoza.Core
{
    public class Note : App4ImportObject, IExportData
    {
        public Note() { }

        #region Properties
        public bool IsNew { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsReply { get; set; }
        public string ID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime CreatedOn { get; set; }
        public bool IsParentOnly { get; set; }
        public DateTime ReadAt { get; set; }
        public int StudentID { get; set; }
        public SyncState InSync { get; set; }
        /// <summary>
        /// Notes report no SyncFlags, so importing or exporting them flags no other data for
        /// refresh.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }
        /// <summary>
        /// ForStudents is a comma-separated list of student IDs. Recipient counts the entries, and
        /// DetailsOfStudents turns each one into an int. The list queries treat a null value as a
        /// message received rather than a note sent.
        /// </summary>
        public string ForStudents { get; set; }
        public int ClassID
        {
            get { return _classID; }
            // Each positive assignment loads a Class from the database to cache its name, so
            // LoadData and Import each cost one extra lookup. Zero or a negative value clears the
            // name without a query.
            set
            {
                _classID = value;
                if (_classID > 0)
                {
                    Class c = new Class();
                    c.LoadData(_classID);
                    _className = c.ClassName;
                }
                else
                {
                    _className = "";
                }
            }
        }
        private int _classID;

        #region extras
        public string ClassName { get { return _className; } }
        /// <summary>
        /// Builds a recipient caption from the count of IDs in ForStudents. For example, with
        /// "4,9,12" the count is 3; if the class has 3 enrolled students the caption is the
        /// all-students text, and if it has 20 it is the "X of Y" text. With ClassID 0 the class
        /// count stays 0, giving "3 Students". A single ID shows that student's name, and an empty
        /// list gives "".
        /// </summary>
        public string Recipient
        {
            get
            {
                string results = "";
                int allStudentsCount = 0;
                int count = 0;

                if(ClassID > 0)
				{
                    // ClassID is an int, so only digits are formatted into the SQL text.
                    string sql = string.Format("select count(*) from tblStudentClasses where ClassID = {0}", ClassID);
                    allStudentsCount = dataManager.ExecuteValue(sql);
                }

                if(ForStudents.IsSomething())
				{
                    count = ForStudents.Split(new char[] { ',' }).Length;
                }

				if(count > 0)
				{
					if(count == 1)
					{
                        if (ForStudents.IsSomething())
						{
                            Student s = new Student();
                            // A count of one means there is no comma, so the whole string is
                            // parsed as the single student ID.
                            s.LoadData(Utils.ToInt(ForStudents));
                            results = s.FullAndPreferredName;
                        }
					}
					else
					{
						if(count == allStudentsCount)
						{
                            results = string.Format(Localized.Item("SubjectAllStudents"), ClassName);
                        }
						else
						{
                            if(allStudentsCount > 0)
							{
                                results = string.Format(Localized.Item("SubjectXofYStudents"), ClassName, count, allStudentsCount);
                            }
							else
							{
                                results = string.Format("{0} {1}", count, Localized.Item("Students"));
                            }
                        }
					}
				}

                return results;
            }
        }
        /// <summary>
        /// The prefix check is case-insensitive because both sides are upper-cased. With a
        /// localized "Re", the title "RE: Trip" is returned unchanged and "Trip" becomes "Re Trip".
        /// Title must be non-null here.
        /// </summary>
        public string ReplyTitle
        {
            get
            {
                var sb = new StringBuilder(100);
                var re = Localized.Item("Re");

                if(Title.ToUpper().StartsWith(re.ToUpper()))
				{
                    sb.Append(Title);
                }
				else
				{
                    sb.Append(re);
                    sb.Append(" ");
                    sb.Append(Title);
                }

                return sb.ToString();
            }
        }
        public string CreatorKey
		{
			get { return _creatorKey; }
			// Any new key first clears the cached creator name. The name is filled in only when
			// the key matches the current user, so notes by other users have a null CreatorName,
			// which string.Format in Author renders as an empty string.
			set
			{
                _creatorKey = value;
                _creatorName = null;

                if(_creatorKey == MessageBoard.CurrentUser.UserKey)
				{
                    _creatorName = MessageBoard.CurrentTeacher.PreferredOrFirstName;
                }
			}
		}
        public string CreatorName
		{
			get { return _creatorName; }
		}
        public string Author
		{
            get
			{
                string fmt = Localized.Item("NotesVC.CreatedBy");
				return string.Format(fmt, CreatorName, CreatedOn.formatDateTimeAt());
			}
		}
        #endregion
        #endregion

        #region CRUD
        /// <summary>
        /// Gives the note a fresh ID and the New sync state. SaveData keeps that state, so the
        /// first save inserts and JSONRow reports "A" until the server acknowledges the row.
        /// </summary>
        public void LoadNew()
        {
            IsNew = true;

            ID = Utils.NewID();
            Title = null;
            CreatedOn = DateTime.MinValue;
            IsParentOnly = false;
            IsDeleted = false;
            ReadAt = DateTime.MinValue;
            StudentID = 0;
            InSync = SyncState.New;
            ClassID = 0;
            ForStudents = null;

            // Takes the baseline snapshot so that IsDirty stays false until the user edits
            // something.
            SaveState();
        }
        /// <summary>
        /// Reads the columns by position, so the select list order must match the ColumnX indexes
        /// below. If no row matches, every property keeps its previous value, but SaveState still
        /// runs.
        /// </summary>
        public void LoadData(string forID)
        {
            IDataStatement cmd;
            var sql = new StringBuilder(100);

            sql.Append("select");
            sql.Append(
                "    IsDeleted,Title,Body,CreatorKey,CreatedOn,IsParentOnly,StudentID,ReadAt,InSync," +
                "ClassID,ForStudents");
            sql.Append("  from tblNote");
            sql.Append(" where ID = ?");

            cmd = dataManager.CreateStatement(sql.ToString());

            if (cmd != null)
            {
                cmd.AddParameterWithString(forID);
                cmd.Open();
                if (cmd.ReadRow())
                {
                    IsNew = false;

                    ID = forID;
                    IsDeleted = cmd.ColumnBool(0);
                    Title = cmd.ColumnString(1);
                    Body = cmd.ColumnString(2);
                    // This is assigned through the property so the setter can resolve the creator
                    // name.
                    CreatorKey = cmd.ColumnString(3);
                    CreatedOn = cmd.ColumnDateTime(4);
                    IsParentOnly = cmd.ColumnBool(5);
                    StudentID = cmd.ColumnInt(6);
                    ReadAt = cmd.ColumnDateTime(7);
                    InSync = (SyncState)cmd.ColumnInt(8);
                    // Assigning ClassID triggers the Class lookup that fills ClassName.
                    ClassID = cmd.ColumnInt(9);
                    ForStudents = cmd.ColumnString(10);
                }
                cmd.Close();
            }
            SaveState();
        }
        public void SaveData()
        {
            SaveData(SyncState.Required);
        }
        /// <summary>
        /// The given state is applied unless the note is still New. This keeps a note that has
        /// never been uploaded marked as an add even after local edits; Import passes OK.
        /// </summary>
        public void SaveData(SyncState syncState)
        {
            IDataStatement cmd;
            var sql = new StringBuilder(150);

            if (InSync != SyncState.New) InSync = syncState;

            // The parameters are added positionally, so they must follow the placeholder order. An
            // insert takes ID first with IsDeleted fixed at 0, while an update binds ID last for
            // its where clause.
            if (IsNew)
            {
                sql.Append("insert into tblNote (");
                sql.Append(
                    "  ID, Title,Body,CreatorKey," +
                    "  CreatedOn,IsParentOnly,StudentID,ReadAt," +
                    "  InSync, IsDeleted,");
                sql.Append(
                    "  ClassID,ForStudents)");
                sql.Append(
                    " values (?, ?,?,?, ?,?,?,?, ?,0, ?,?)");

                // Stamps the creation time on the first insert if the caller left it unset.
                if (!CreatedOn.IsSomething()) CreatedOn = DateTime.Now;
            }
            else
            {
                sql.Append("update tblNote set");
                sql.Append(
                    "  Title = ?,Body = ?,CreatorKey = ?," +
                    "  CreatedOn = ?,IsParentOnly = ?,StudentID = ?,ReadAt = ?," +
                    "  InSync = ?,");
                sql.Append(
                    "  ClassID = ?,ForStudents = ?");
                sql.Append("  where ID = ?");
            }

            cmd = dataManager.CreateStatement(sql.ToString());

            if (cmd != null)
            {
                if (IsNew)
                    cmd.AddParameterWithString(ID);

                cmd.AddParameterWithString(Title);
                cmd.AddParameterWithString(Body);
                cmd.AddParameterWithString(CreatorKey);
                cmd.AddParameterWithDateTime(CreatedOn);
                cmd.AddParameterWithBool(IsParentOnly);
                cmd.AddParameterWithInt(StudentID);
                cmd.AddParameterWithDateTime(ReadAt);
                cmd.AddParameterWithInt((int)InSync);
                cmd.AddParameterWithInt(ClassID);
                cmd.AddParameterWithString(ForStudents);

                if (!IsNew)
                    cmd.AddParameterWithString(ID);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    // The failure is rethrown as a plain Exception that carries only the message.
                    // The finally block still closes the statement.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    cmd.Close();
                }

                // This is reached only after a successful execute, so later saves of this object
                // become updates.
                IsNew = false;
            }
        }
        /// <summary>
        /// Snapshots the four fields that IsDirty compares. SaveData does not refresh this
        /// snapshot.
        /// </summary>
        public void SaveState()
        {
            zClassID = this.ClassID;
            zForStudents = this.ForStudents;
            zTitle = dataManager.Clone(this.Title);
            zBody = dataManager.Clone(this.Body);
        }

        public void Delete()
        {
            Delete(ID);
        }
        /// <summary>
        /// Soft-deletes the row by ID through the shared data manager and sets InSync to 2 directly
        /// in SQL. No in-memory Note object is changed.
        /// </summary>
        public static void Delete(string forID)
        {
            IDataStatement cmd = MessageBoard.DataManager.CreateStatement("update tblNote set IsDeleted = 1, InSync = 2 where ID = ?");
            if (cmd != null)
            {
                cmd.AddParameterWithString(forID);
                cmd.ExecuteNonQuery();
                cmd.Close();
            }
        }
        /// <summary>
        /// Updates only ReadAt and InSync, both in memory and in the row. ReadAt is bound as an
        /// ANSI-formatted string rather than as a DateTime parameter.
        /// </summary>
        public void MarkAsRead()
        {
            ReadAt = DateTime.Now;
            InSync = SyncState.Required;
            IDataStatement cmd = dataManager.CreateStatement("update tblNote set ReadAt = ?, InSync = 2 where ID = ?");
            if (cmd != null)
            {
                cmd.AddParameterWithString(this.ReadAt.formatAnsiDateTime());
                cmd.AddParameterWithString(this.ID);
                cmd.ExecuteNonQuery();
                cmd.Close();
            }
        }
        #endregion

        #region Interface
        private string _creatorKey;
        private string _creatorName;
        string _className;
        private int zClassID;
        private string zForStudents;
        private string zTitle;
        private string zBody;
        #endregion

        #region Support
        /// <summary>
        /// True only when a title and recipients are present, a reply also has a body, and
        /// something has changed since SaveState. For example, a loaded note left untouched returns
        /// false.
        /// </summary>
        public bool IsComplete()
        {
            var result = false;

            if (IsValid(DataItem.Note_Title) &&
                ForStudents.IsNotEmpty())
			{
                if(IsReply)
				{
                    if (Body.IsEmpty())
                    {
                        return false;
                    }
				}

                result = IsDirty();
			}

            return result;
        }
        /// <summary>
        /// Compares the current fields against the SaveState snapshot, and any difference makes the
        /// note dirty.
        /// </summary>
        public bool IsDirty()
        {
            var result = true;

            if (ClassID == zClassID &&
                ForStudents == zForStudents &&
                Body == zBody &&
                Title == zTitle &&
                Body == zBody)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Items not listed count as valid. Checking Note_Recipient runs the Recipient queries
        /// against the database.
        /// </summary>
        public bool IsValid(DataItem dataItem)
        {
            var result = true;

            switch (dataItem)
            {
                case DataItem.Note_Body:
                    if(IsReply)
                        result = Body.IsSomething();
                    // else do not check body as it is blank in sent tab.
                    break;
                case DataItem.Note_Recipient:
                    result = Recipient.IsSomething();
                    break;
                case DataItem.Note_Title:
                    result = Title.IsSomething();
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a footer: two blank lines, a sent-by line, then a regarding line for the current
        /// student, with the year group in parentheses only when it is non-empty.
        /// </summary>
        private string SignatureText()
        {
            var sb = new StringBuilder(200);
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine(
                string.Format(Localized.Item("NotesVC.SentBy"),
                CreatorName));
            sb.Append(
                string.Format(Localized.Item("NotesVC.Regarding"),
                MessageBoard.CurrentStudent.FullName));
            if (MessageBoard.CurrentStudent.YearGroup.Length > 0)
            {
                sb.Append(string.Format(" ({0})", MessageBoard.CurrentStudent.YearGroup));
            }
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Counts notes that have no ForStudents, are still unread (ReadAt equals the minimum-date
        /// literal) and have IsDeleted = 0.
        /// </summary>
        public static int BadgeCount()
        {
            IDataManager dataManager = MessageBoard.DataManager;
            return dataManager.ExecuteValue("select count(*) from tblNote " +
                        "where ForStudents is null and ReadAt = '0001-01-01 00:00:00' and IsDeleted = 0");
        }

        /// <summary>
        /// Creates one placeholder per ID. For example, "4, 9" gives "in (?,?)", and each ID is
        /// bound after trimming. Empty entries are removed before counting, and the names come back
        /// sorted by last name, then first name.
        /// </summary>
        public List<string> DetailsOfStudents()
        {
            IDataStatement cmd;
            var ids = (ForStudents ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var sql = string.Format("select FirstName || ' ' || LastName from tblStudent where ID in ({0}) ORDER BY LastName, FirstName", string.Join(",", ids.Select(i => "?")));
            List<string> list = new List<string>(10);

            cmd = dataManager.CreateStatement(sql);

            if (cmd != null)
            {
                foreach (var studentID in ids)
                {
                    cmd.AddParameterWithInt(Utils.ToInt(studentID.Trim()));
                }
                while (cmd.ReadRow())
                {
                    list.Add((cmd.ColumnString(0)));
                }
                cmd.Close();
            }
            return list;
        }
        #endregion

        #region FieldLists
        /// <summary>
        /// Lists notes whose ForStudents is non-empty, newest first. Coalesce makes a null
        /// ForStudents count as empty and a null IsDeleted count as not deleted.
        /// </summary>
        public static List<ListItem> ListOfNotes()
        {
            var list = new List<ListItem>(12);
            var lm = new ListManager();

            string sql = "select ID,Title,IsParentOnly from tblNote where coalesce(forStudents,'') > '' and coalesce(IsDeleted,0) = 0 order by CreatedOn DESC";
            lm.FillKeyList(list, sql);
            return list;
        }

        /// <summary>
        /// Lists notes with a null ForStudents whose ReadAt still equals the minimum-date literal,
        /// compared as text.
        /// </summary>
        public static List<ListItem> ListOfUnreadMessages()
        {
            string sql;
            var list = new List<ListItem>(4);
            var lm = new ListManager();

            sql =
                "select ID,Title from tblNote " +
                "where forStudents is null and ReadAt = '0001-01-01 00:00:00' and coalesce(IsDeleted,0) = 0 order by CreatedOn DESC";

            lm.FillKeyList(list, sql);
            return list;
        }
        /// <summary>
        /// The counterpart of the unread list: ReadAt is compared as text and must sort after the
        /// minimum-date literal.
        /// </summary>
        public static List<ListItem> ListOfReadMessages()
        {
            string sql;
            var list = new List<ListItem>(12);
            var lm = new ListManager();

            sql =
                "select ID,Title from tblNote " +
                "where forStudents is null and ReadAt > '0001-01-01 00:00:00' and coalesce(IsDeleted,0) = 0 order by CreatedOn DESC";
            lm.FillKeyList(list, sql);
            return list;
        }
        #endregion

        #region Sync
        /// <summary>
        /// Action "D" removes the row through DeleteRecord instead of soft-deleting it, and "A"
        /// inserts a new row. Any other action updates the existing row. Because InSync is set to
        /// OK before SaveData, the row is stored as in sync.
        /// </summary>
        public override void Import(JObject row)
        {
            var action = sanitizeString(row, "ACTION");
            var id = sanitizeString(row, "ID");

            if (action == "D") {
                dataManager.DeleteRecord(id, "tblNote");
            }
            else {
                IsNew = action == "A";
                ID = id;
                Title = sanitizeString(row, "Title");
                Body = sanitizeString(row, "Body");
                CreatorKey = sanitizeString(row, "CreatorKey");
                CreatedOn = sanitizeDateTime(row, "CreatedOn");
                IsParentOnly = sanitizeBool(row, "IsParentOnly");
                StudentID = sanitizeInt(row, "StudentID");
                ReadAt = sanitizeDateTime(row, "ReadAt");
                InSync = SyncState.OK;
                ClassID = sanitizeInt(row, "ClassID");
                ForStudents = sanitizeString(row, "ForStudents");

                SaveData(SyncState.OK);
            }
        }

        /// <summary>
        /// Reloads every row whose InSync is not 1 as a full Note. Soft-deleted rows are included,
        /// so their "D" actions are uploaded.
        /// </summary>
        static public List<IExportData> AllDataForUpload()
        {
            var all = new List<IExportData>(4); // initial capacity
            IDataManager dataManager = MessageBoard.DataManager;
            IDataStatement cmd;
            Note t;
            string id;
            var sql = string.Format("select ID from tblNote where InSync != 1");

            cmd = dataManager.CreateStatement(sql);

            if (cmd != null)
            {
                cmd.Open();
                while (cmd.ReadRow())
                {
                    id = cmd.ColumnString(0);
                    t = new Note();
                    t.LoadData(id);
                    all.Add(t);
                }
                cmd.Close();
            }
            return all;
        }

        /// <summary>
        /// A deleted note sends only ACTION and ID. Otherwise the action is "A" while still New and
        /// "U" after that, and ReadAt goes through nullifyDateTime.
        /// </summary>
        public Dictionary<string, object> JSONRow()
        {
            var row = new Dictionary<string, object>(10);
            string action;

            if (IsDeleted)
            {
                action = "D";
            }
            else
            {
                action = InSync == SyncState.New ? "A" : "U";

                row.Add("Title", Title);
                row.Add("Body", Body);
                row.Add("CreatorKey", CreatorKey);
                row.Add("CreatedOn", CreatedOn.formatAnsiDateTime());
                row.Add("ReadAt", nullifyDateTime(ReadAt));
                row.Add("IsParentOnly", IsParentOnly);
                row.Add("StudentID", StudentID);
                row.Add("ForStudents", ForStudents);
                row.Add("ClassID", ClassID);
            }

            row.Add("ACTION", action);
            row.Add("ID", ID);

            return row;
        }

        #endregion
    }
}
