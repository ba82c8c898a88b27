/*
 * Represents one row of tblNotebook, holding a title, a body and an updated time, and follows the
 * same load, edit, save and sync lifecycle used for notes. LoadNew or LoadData fills the object,
 * and SaveState records the title and body so that IsDirty, IsComplete and Restore can compare
 * against them or roll back. SaveData inserts or updates based on IsNew and then takes a new
 * snapshot. Deleting only flags the row, which JSONRow later exports as a "D" action. Import
 * applies server rows, and AllDataForUpload collects rows whose InSync is not 1.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace Lanvoza.Core
{
    public class Notebook : App4ImportObject, IExportData
    {
        /// <summary>
        /// Snapshot of the last loaded or saved title and body, used by IsDirty and Restore.
        /// </summary>
        private string zTitle;
        private string zBody;

        #region Properties
        public bool IsNew { get; set; }
        public string ID { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public DateTime Updated { get; set; }
        public bool IsDeleted { get; set; }
        public SyncState InSync { get; set; }
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }

        /// <summary>
        /// Returns "" while Updated is unset; otherwise it fills the localized template with the
        /// formatted time.
        /// </summary>
        public string UpdatedOnText
        {
            get
            {
                var results = "";
                if (Updated.IsSomething())
                {
                    results = string.Format(
                        Localized.Item("Notebook.updated"),
                        Updated.formatDateTimeDue());
                }
                return results;
            }
        }
        #endregion

        #region CRUD
        /// <summary>
        /// A fresh ID and the New state make the first save an insert and the export action "A".
        /// </summary>
        public void LoadNew()
        {
            IsNew = true;

            ID = Utils.NewID();
            Title = null;
            Body = null;
            Updated = DateTime.MinValue;
            IsDeleted = false;
            InSync = SyncState.New;

            SaveState();
        }
        /// <summary>
        /// The positional reads must follow the select list order: Title, Body, Updated, IsDeleted,
        /// then InSync.
        /// </summary>
        public void LoadData(string forID)
        {
            IDataStatement cmd;
            var sql = new StringBuilder(100);

            sql.Append("select Title,Body,Updated,IsDeleted,InSync");
            sql.Append("  from tblNotebook");
            sql.Append(" where ID = ?");

            cmd = dataManager.CreateStatement(sql.ToString());

            if (cmd != null)
            {
                cmd.AddParameterWithString(forID);
                cmd.Open();
                cmd.ReadRow();

                IsNew = false;
                ID = forID;
                Title = cmd.ColumnString(0);
                Body = cmd.ColumnString(1);
                Updated = cmd.ColumnDateTime(2);
                IsDeleted = cmd.ColumnBool(3);
                InSync = (SyncState)cmd.ColumnInt(4);

                cmd.Close();
                SaveState();
            }
        }
        public void SaveData()
        {
            SaveData(SyncState.Required);
        }
        /// <summary>
        /// A New entry keeps its state, and any other entry takes the given one. Updated is written
        /// as the caller set it and is not stamped here. Parameters are added in placeholder order,
        /// with ID first for an insert and last for an update.
        /// </summary>
        public void SaveData(SyncState syncState)
        {
            IDataStatement cmd;
            var sql = new StringBuilder(100);

            if (InSync != SyncState.New) InSync = syncState;

            if (IsNew)
            {
                sql.Append("insert into tblNotebook (");
                sql.Append("  ID, Title,Body,Updated,InSync, IsDeleted)");
                sql.Append(" values (?, ?,?,?,?, 0)");
            }
            else
            {
                sql.Append("update tblNotebook set");
                sql.Append("  Title = ?,Body = ?,Updated = ?,InSync = ?");
                sql.Append("  where ID = ?");
            }

            cmd = dataManager.CreateStatement(sql.ToString());

            if (cmd != null)
            {
                if (IsNew)
                    cmd.AddParameterWithString(ID);

                cmd.AddParameterWithString(Title);
                cmd.AddParameterWithString(Body);
                cmd.AddParameterWithDateTime(Updated);
                cmd.AddParameterWithInt((int)InSync);

                if (!IsNew)
                    cmd.AddParameterWithString(ID);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Only the message is carried into the new exception, and the finally block
                    // still closes the statement.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    cmd.Close();
                }

                IsNew = false;
                // Takes a new snapshot after a successful save, so IsDirty reports false until the
                // next edit.
                SaveState();
            }
        }
        public void SaveState()
        {
            zTitle = this.Title;
            zBody = this.Body;
        }
        /// <summary>
        /// Puts the title and body back to their SaveState values, undoing unsaved edits.
        /// </summary>
        public void Restore()
        {
            this.Title = dataManager.Clone(zTitle);
            this.Body = dataManager.Clone(zBody);
        }

        /// <summary>
        /// Soft-deletes the row and sets InSync to 2 in SQL. The IsDeleted property of this object
        /// is not changed.
        /// </summary>
        public void Delete()
		{
            IDataStatement cmd = dataManager.CreateStatement("update tblNotebook set IsDeleted = 1, InSync = 2 where ID = ?");
            if (cmd != null)
            {
                cmd.AddParameterWithString(ID);
                cmd.ExecuteNonQuery();
                cmd.Close();
            }
        }
        #endregion

        #region Support
        /// <summary>
        /// True only when both title and body are present and at least one of them changed since
        /// the snapshot.
        /// </summary>
        public bool IsComplete()
        {
            var result = false;

            if (IsValid(DataItem.Notebook_Title) &&
                IsValid(DataItem.Notebook_Body))
            {
                result = IsDirty();
            }

            return result;
        }
        public bool IsValid(DataItem dataItem)
        {
            var result = true;

            switch (dataItem)
            {
                case DataItem.Notebook_Title:
                    result = Title.IsSomething();
                    break;
                case DataItem.Notebook_Body:
                    result = Body.IsSomething();
                    break;
                default:
                    break;
            }

            return result;
        }
        private bool IsDirty()
        {
            var result = true;

            if (Title == zTitle && Body == zBody)
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region sync
        /// <summary>
        /// "D" removes the row outright, "A" inserts it and anything else updates it. InSync is set
        /// to OK first, so SaveData stores the row as in sync.
        /// </summary>
        public override void Import(JObject row)
        {
            var action = sanitizeString(row, "ACTION");
            var id = sanitizeString(row, "ID");

            if (action == "D")
            {
                dataManager.DeleteRecord(id, "tblNotebook");
            }
            else
            {
                IsNew = action == "A";
                ID = id;
                Title = sanitizeString(row, "Title");
                Body = sanitizeString(row, "Body");
                Updated = sanitizeDateTime(row, "Updated");
                InSync = SyncState.OK;

                SaveData(SyncState.OK);
            }
        }

        /// <summary>
        /// Loads a full Notebook for each row whose InSync is not 1, including soft-deleted rows so
        /// their "D" actions are uploaded.
        /// </summary>
        static public List<IExportData> AllDataForUpload()
        {
            var all = new List<IExportData>(4); // initial capacity
            IDataManager dataManager = MessageBoard.DataManager;
            IDataStatement cmd;
            Notebook t;
                string id, sql;

            sql = string.Format("select ID from tblNotebook where InSync != 1");

            cmd = dataManager.CreateStatement(sql);

            if (cmd != null)
            {
                cmd.Open();
                while (cmd.ReadRow())
                {
                    id = cmd.ColumnString(0);
                    t = new Notebook();
                    t.LoadData(id);
                    all.Add(t);
                }
                cmd.Close();
            }
            return all;
        }

        /// <summary>
        /// A deleted entry sends only ACTION and ID. Otherwise the action is "A" while New and "U"
        /// after that, and Updated goes through nullifyDateTime.
        /// </summary>
        public Dictionary<string, object> JSONRow()
        {
            var row = new Dictionary<string, object>(7);
            string action;

            if (IsDeleted)
            {
                action = "D";
            }
            else
            {
                action = this.InSync == SyncState.New ? "A" : "U";
                row.Add("Title", Title);
                row.Add("Body", Body);
                row.Add("Updated", nullifyDateTime(Updated));
            }
            row.Add("ACTION", action);
            row.Add("ID", ID);

            return row;
        }

        #endregion
        #region field list

        /// <summary>
        /// Returns the entries that are not deleted, ordered by title without regard to case. Each
        /// entry is reloaded through LoadData, which costs one extra query per row.
        /// </summary>
        public static List<Notebook> ListOfNotebookEntries()
        {
            IDataStatement cmd;
            Notebook notebookEntry;
            IDataManager dataManager = MessageBoard.DataManager;
            List<Notebook> listOfNotebookEntry = new List<Notebook>();

            cmd = dataManager.CreateStatement("select ID,Title from tblNotebook where coalesce(IsDeleted,0) = 0 order by Title collate nocase");

            if (cmd != null)
            {
                cmd.Open();
                while (cmd.ReadRow())
                {
                    notebookEntry = new Notebook();
                    notebookEntry.LoadData(cmd.ColumnString(0));
                    listOfNotebookEntry.Add(notebookEntry);
                }
                cmd.Close();
            }

            return listOfNotebookEntry;
        }

        #endregion
    }
}
