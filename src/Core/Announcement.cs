/*
 * Maps tblAnnouncement rows to objects and syncs them with the server. Rows arrive through Import,
 * which deletes on ACTION "D" and otherwise saves with SyncState.OK, while local changes go
 * through SaveData, MarkAsRead or the flag-only Delete. AllDataForUpload later loads each row not
 * stored with InSync 1, and JSONRow sends only ReadAt or a delete action for it. SaveState and
 * Restore keep a snapshot of Title and Body, refreshed after every load and successful save. The
 * static list and badge queries treat a ReadAt equal to the minimum date text as unread.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lanvoza.Core
{
    public class Announcement : App4ImportObject, IExportData
    {
        #region Fields

        /// <summary>
        /// Set only through the CreatorID setter, which also resolves the display name into
        /// _creatorName.
        /// </summary>
        int _creatorID;
        string _creatorName;

        /// <summary>
        /// Snapshot copies of Title and Body taken by SaveState and copied back by Restore.
        /// </summary>
        string zTitle;
        string zBody;
        #endregion

        #region Properties
        public bool IsNew
        {
            get;
            set;
        }

        public bool IsDeleted
        {
            get;
            set;
        }

        public int ID
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string Body
        {
            get;
            set;
        }

        public DateTime ReadAt
        {
            get;
            set;
        }

        public DateTime CreatedOn
        {
            get;
            set;
        }

        public bool IsParentOnly
        {
            get;
            set;
        }

        public SyncState InSync
        {
            get;
            set;
        }

        public override SyncFlags ImpactedFlags
        {
            get
            {
                return SyncFlags.Messages;
            }
        }

        /// <summary>
        /// Setting this loads the matching User every time and derives the display name: a student
        /// creator shows the localized "Me", an admin or teacher shows the Staff NameForStudent,
        /// and any other type shows "???". LoadData and Import both set it, so each load costs
        /// extra lookups.
        /// </summary>
        public int CreatorID
        {
            get
            {
                return _creatorID;
            }
            set
            {
                _creatorID = value;

                User user = new User();
                user.LoadData(_creatorID);
                switch (user.UserType)
                {
                    case UserType.Student:
                        _creatorName = Localized.Item("Me");
                        break;
                    case UserType.Admin:
                    case UserType.Teacher:
                        Staff staff = new Staff();
                        staff.LoadData(_creatorID);
                        _creatorName = staff.NameForStudent;
                        break;
                    default:
                        _creatorName = "???";
                        break;
                }
            }
        }

        public string CreatorName
        {
            get
            {
                return _creatorName;
            }
        }

        /// <summary>
        /// Fills the localized template with the creator name and then the formatted CreatedOn, in
        /// that placeholder order.
        /// </summary>
        public string Author
        {
            get
            {
                string template = Localized.Item("NotesVC.CreatedBy");
                return string.Format(template, CreatorName, CreatedOn.formatDateTimeAt());
            }
        }

        public string ReplyTitle
        {
            get
            {
                // Add "Re" to the beginning of the message title, as long as it's not already there
                System.Text.StringBuilder sb = new System.Text.StringBuilder(100);

                string re = Localized.Item("Re");
                // The prefix check ignores case, so with a localized "Re" the title "RE: Trip"
                // stays as is while "Trip" becomes "Re Trip". A null Title throws on ToUpper.
                if (this.Title.ToUpper().StartsWith(re.ToUpper()))
                {
                    sb.Append(this.Title);
                }
                else
                {
                    sb.Append(re);
                    sb.Append(" ");
                    sb.Append(this.Title);
                }
                return sb.ToString();
            }
        }
        #endregion

        #region Actions

        public void LoadData(int forID)
        {
            // Read the row from the database
            IDataStatement statement;
            StringBuilder sb = new StringBuilder(367);

            sb.Append("select");
            // Column order here fixes the indexes read below, from 0 for IsDeleted to 7 for
            // InSync.
            sb.Append("    IsDeleted,Title,Body,ReadAt,CreatorID,CreatedOn,IsParentOnly,InSync");
            sb.Append("  from tblAnnouncement");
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
                Title = statement.ColumnString(1);
                Body = statement.ColumnString(2);
                ReadAt = statement.ColumnDateTime(3);
                CreatorID = statement.ColumnInt(4);
                CreatedOn = statement.ColumnDateTime(5);
                IsParentOnly = statement.ColumnBool(6);
                // InSync is stored as an int and cast back to SyncState.
                InSync = (SyncState)statement.ColumnInt(7);
                statement.Close();

                // Taking the snapshot after loading lets Restore return Title and Body to the
                // stored values.
                this.SaveState();
            }
        }

        public void SaveData()
        {
            // Ordinary local edits are saved with SyncState.Required.
            SaveData(SyncState.Required);
        }

        // Save the data; as a general rule, the SyncState at this level defaults to Required
        // but at the level of the subject tab we may decide to save the value as OK (incoming)
        public void SaveData(SyncState syncState)
        {
            IDataStatement statement;
            StringBuilder sb = new StringBuilder(367);

            // A record whose state is New keeps it, so a caller's syncState cannot overwrite that
            // marker.
            if (InSync != SyncState.New)
            {
                InSync = syncState;
            }

            if (IsNew)
            {
                sb.Append("insert into tblAnnouncement (");
                sb.Append("  ID, Title,Body,ReadAt,");
                sb.Append("  CreatorID,CreatedOn,IsParentOnly,InSync, IsDeleted)");
                // The inserted row always starts with IsDeleted 0 whatever the property holds; the
                // update leaves that column untouched.
                sb.Append(" values (?, ?,?,?, ?,?,?,?, 0)");
            }
            else
            {
                sb.Append("update tblAnnouncement set");
                sb.Append("  Title = ?,Body = ?,ReadAt = ?,");
                sb.Append("  CreatorID = ?,CreatedOn = ?,IsParentOnly = ?,InSync = ?");
                sb.Append("  where ID = ?");
            }

            statement = dataManager.CreateStatement(sb.ToString());
            if (statement != null)
            {
                // ID is bound first for the insert and last for the update's where clause,
                // matching the placeholders above.
                if (IsNew)
                {
                    statement.AddParameterWithInt(ID);
                }
                statement.AddParameterWithString(Title);
                statement.AddParameterWithString(Body);
                statement.AddParameterWithDateTime(ReadAt);
                statement.AddParameterWithInt(CreatorID);
                statement.AddParameterWithDateTime(CreatedOn);
                statement.AddParameterWithBool(IsParentOnly);
                statement.AddParameterWithInt((int)InSync);

                if (!IsNew)
                {
                    statement.AddParameterWithInt(ID);
                }
                try
                {
                    statement.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // The failure is rethrown as a plain Exception with the same message, and the
                    // finally block still closes the statement; IsNew and the snapshot are then
                    // left unchanged.
                    throw new Exception(e.Message);
                }
                finally
                {
                    statement.Close();
                }
                IsNew = false;

                // Update the working copy since this has now successfully saved to the database
                SaveState();
            }
        }

        /// <summary>
        /// Records the current Title and Body as the restore point; SaveData calls this after a
        /// successful write.
        /// </summary>
        public void SaveState()
        {
            zTitle = dataManager.Clone(Title);
            zBody = dataManager.Clone(Body);
        }

        public void Restore()
        {
            Title = dataManager.Clone(zTitle);
            Body = dataManager.Clone(zBody);
        }

        // Mark as having been read
        public void MarkAsRead()
        {
            // Updates ReadAt and InSync in memory and writes only those two columns with a direct
            // command, so other pending edits to Title or Body are not saved by this call.
            ReadAt = DateTime.Now;
            InSync = SyncState.Required;    // Needs to be exported

            string command = string.Format("update tblAnnouncement set ReadAt = '{0}', InSync = 2 where ID = {1}", ReadAt.formatAnsiDateTime(), ID.ToString());

            dataManager.Execute(command);
        }

        public void Delete()
        {
            Delete(ID);
        }

        /// <summary>
        /// Flags the row as deleted rather than removing it, with InSync 2, so AllDataForUpload
        /// still picks it up and JSONRow sends ACTION "D" once LoadData reads IsDeleted back. The
        /// calling instance's IsDeleted property is not changed.
        /// </summary>
        public static void Delete(int ID)
        {
            string command = string.Format("update tblAnnouncement set IsDeleted = 1, InSync = 2 where ID = {0}", ID);

            MessageBoard.DataManager.Execute(command);
        }

        #endregion

        #region Static Methods
        // Return the count of unread and undeleted announcements
        public static int BadgeCount(MessagesBadge list)
        {
            IDataManager dataManager = MessageBoard.DataManager;
            StringBuilder sb = new StringBuilder(100);

            // Counts rows that are unread and not deleted; with FromSchool, parent-only rows are
            // left out, a null IsParentOnly counting as 0, while any other badge counts all of
            // them.
            sb.Append("select count(*) from tblAnnouncement where ReadAt = '0001-01-01 00:00:00' and IsDeleted = 0");
            switch (list)
            {
                case MessagesBadge.FromSchool:
                    sb.Append(" and coalesce(IsParentOnly,0) = 0");
                    break;
            }
            
            return dataManager.ExecuteValue(sb.ToString());
        }
        #endregion

        #region ImportData

        public override void Import(JObject row)
        {
            string action = sanitizeString(row, "ACTION");
            int id = sanitizeInt(row, "ID");
            // Unlike Delete, which only flags the row, a server delete removes it from the table.
            if (action == "D")
            {
                // No need to check for foreign keys; we know this is all
                // ok because it was checked at the server
                dataManager.DeleteRecord(id, "tblAnnouncement");
                return;
            }

            // ACTION "A" inserts; any other non-delete value updates the existing row with this
            // ID.
            IsNew = (action == "A");
            ID = id;
            IsDeleted = sanitizeBool(row, "IsDeleted");
            Title = sanitizeString(row, "Title");
            Body = sanitizeString(row, "Body");
            ReadAt = sanitizeDateTime(row, "ReadAt");
            // Setting CreatorID also loads the creator's user data to fill CreatorName.
            CreatorID = sanitizeInt(row, "CreatorID");
            CreatedOn = sanitizeDateTime(row, "CreatedOn");
            IsParentOnly = sanitizeBool(row, "IsParentOnly");
            // Setting OK before saving means no earlier New state survives the guard in SaveData.
            InSync = SyncState.OK;  // this came down NOT from upload
            SaveData(SyncState.OK);
        }
        #endregion

        #region ExportData
        // Gather all objects that are candidates for uploading to the server
        public static List<IExportData> AllDataForUpload()
        {
            List<IExportData> exports = new List<IExportData>(4);
            IDataManager dataManager = MessageBoard.DataManager;
            IDataStatement statement;
            Announcement item;
            int id;

            // Selects every row whose stored InSync value is not 1, then runs a separate LoadData
            // per ID; if no statement is created the list comes back empty.
            string command = "select ID from tblAnnouncement where InSync != 1";

            statement = dataManager.CreateStatement(command);
            if(statement != null)
            {
                statement.Open();
                while (statement.ReadRow())
                {
                    id = statement.ColumnInt(0);
                    item = new Announcement();
                    item.LoadData(id);
                    exports.Add(item);
                }
                statement.Close();
            }
            return exports;
        }

        // Return a dictionary of properties and values that make up the JSON entry to be sent to the server
        public Dictionary<string, object> JSONRow()
        {
            Dictionary<string, object> values = new Dictionary<string, object>(3);

            string action;
            // Deleted items send only ACTION "D" and ID; otherwise ACTION "U" with ID and ReadAt,
            // giving three entries.
            if (IsDeleted)
            {
                action = "D";
            }
            else
            {
                action = "U";
                values.Add("ReadAt", nullifyDateTime(ReadAt));
            }
            values.Add("ACTION", action);
            values.Add("ID", ID);
            // Note that all other fields are ignored since we can only update the ReadAt field
            return values;
        }
        #endregion

        #region Lists

        // Return a list of the unread announcements
        public static List<ListItem> ListOfUnreadAnnouncements(bool forParents)
        {
            string SQL;

            // forParents becomes 1 or 0 and is compared with IsParentOnly, a null value counting
            // as 0; newest rows come first.
            SQL = string.Format("select ID,Title from tblAnnouncement where ReadAt = '0001-01-01 00:00:00' and coalesce(IsParentOnly,0) = {0} and IsDeleted = 0 order by CreatedOn DESC", Convert.ToInt32(forParents));
            return LoadList(SQL);
        }

        // Return a list of the read announcements
        public static List<ListItem> ListOfReadAnnouncements(bool forParents)
        {
            string SQL;

            // Same filter as the unread list except that any ReadAt later than the minimum value
            // counts as read.
            SQL = string.Format("select ID,Title from tblAnnouncement where ReadAt > '0001-01-01 00:00:00' and coalesce(IsParentOnly,0) = {0} and IsDeleted = 0 order by CreatedOn DESC", Convert.ToInt32(forParents));
            return LoadList(SQL);
        }

        // Perform the SQL and load the intPair column into the return data
        static List<ListItem> LoadList(string SQL)
        {
            // Each entry is filled by ListManager.FillIDList from the query's ID and Title
            // columns.
            ListManager listManager = new ListManager();
            List<ListItem> entries = new List<ListItem>();
            listManager.FillIDList(entries, SQL);
            return entries;
        }
        #endregion
    }
}
