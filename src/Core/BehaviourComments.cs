/*
 * Maps a row of tblBehaviourComments to an object and moves it between the local database,
 * incoming sync rows and outgoing upload rows. Import applies a server row either by deleting the
 * local record or by an insert or update through SaveData, saved with state OK. AllDataForUpload
 * finds rows whose InSync column is not 1, loads each with LoadData, and JSONRow turns each one
 * into a dictionary with an ACTION code. IsNew decides whether SaveData inserts or updates, so it
 * must be set before saving; it is cleared after a write that did not throw.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core 
{
    public class BehaviourComments : App4ImportObject, IExportData
    {
        public string ID { get; set; }
        public string Comment { get; set; }
        public int OrderNo { get; set; }
        public int IsDisabled { get; set; }
        public int CreatorID { get; set; }
        public bool IsNew { get; set; }
        public bool IsDeleted { get; set; }
        public SyncState InSync { get; set; }

        /// <summary>
        /// Reports SyncFlags.None, so this type names no dependent area as affected by its imports.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }

        /// <summary>
        /// Columns are read by position, so their order must match the select list; IsNew is
        /// cleared so that a later SaveData updates this row instead of inserting it.
        /// </summary>
        public void LoadData( string forID )
        {
            IDataStatement statement;

            StringBuilder sb = new StringBuilder(163);
            sb.Append("select");
            sb.Append("    Comment,OrderNo,IsDisabled,CreatorID,IsDeleted,InSync");
            sb.Append("  from tblBehaviourComments");
            sb.Append(" where ID = ?");

            statement = dataManager.CreateStatement(sb.ToString());
            if( statement != null ) {
                statement.AddParameterWithString(forID);
                statement.Open();
                statement.ReadRow();

                IsNew = false;
                ID = forID;
                Comment = statement.ColumnString(0);
                OrderNo = statement.ColumnInt(1);
                IsDisabled = statement.ColumnInt(2);
                CreatorID = statement.ColumnInt(3);
                IsDeleted = statement.ColumnBool(4);
                InSync = (SyncState)statement.ColumnInt(5);
                statement.Close();
            }
        }

        public void SaveData() {
            SaveData(SyncState.Required);
        }

        /// <summary>
        /// A row still marked New keeps that state whatever syncState says, so JSONRow later sends
        /// it as an add (A). Any other row takes syncState: Required from the parameterless
        /// overload, or OK from Import.
        /// </summary>
        public void SaveData(SyncState syncState)
        {
            IDataStatement statement;

            StringBuilder sb = new StringBuilder(180);

            if( InSync != SyncState.New ) {
                InSync = syncState;
            }
            if( IsNew ) {
                sb.Append("insert into tblBehaviourComments (");
                sb.Append("  ID, Comment,OrderNo,IsDisabled,CreatorID,");
                sb.Append("  IsDeleted,InSync)");
                sb.Append(" values (?, ?,?,?,?, ?,?)");
            }
            else {
                sb.Append("update tblBehaviourComments set");
                sb.Append("  Comment = ?,OrderNo = ?,IsDisabled = ?,CreatorID = ?,");
                sb.Append("  IsDeleted = ?,InSync = ?");
                sb.Append("  where ID = ?");
            }

            statement = dataManager.CreateStatement(sb.ToString());
            if( statement != null  ) {
                // Placeholders are positional: the insert binds ID first, while the update binds
                // it last to match its where clause.
                if( IsNew ) {
                    statement.AddParameterWithString(ID);
                }
                statement.AddParameterWithString(Comment);
                statement.AddParameterWithInt(OrderNo);
                statement.AddParameterWithInt(IsDisabled);
                statement.AddParameterWithInt(CreatorID);
                statement.AddParameterWithBool(IsDeleted);
                statement.AddParameterWithInt((int)InSync);
                if( !IsNew ) {
                    statement.AddParameterWithString(ID);
                }

                try {
                    statement.ExecuteNonQuery();
                } catch( Exception e ) {
                    throw new Exception(e.Message);
                } finally {
                    statement.Close();
                }
                // Reached only after the write succeeds; a failed write throws before this line,
                // so IsNew keeps its value.
                IsNew = false;
            }
        }

        public override void Import( JObject row )
        {
            string action;
            string id;

            action = sanitizeString(row,"ACTION");
            id = sanitizeString(row,"ID");
            // D removes the local row outright and A means insert; any other action, including an
            // empty one, is saved as an update.
            if( action == "D" ) {
                dataManager.DeleteRecord(id,"tblBehaviourComments");
                return;
            }
            IsNew  = (action == "A");
            ID = id;
            Comment = sanitizeString(row,"Comment");
            OrderNo = sanitizeInt(row,"OrderNo");
            IsDisabled = sanitizeInt(row,"IsDisabled");
            CreatorID = sanitizeInt(row,"CreatorID");
            IsDeleted = sanitizeBool(row,"IsDeleted");
            // Server rows arrive already in sync, so both the property and the SaveData argument
            // use OK rather than Required.
            InSync = SyncState.OK;

            SaveData(SyncState.OK);
        }

        /// <summary>
        /// Each matching ID triggers its own LoadData query, so the list holds fully loaded
        /// objects; if no statement can be created, an empty list is returned.
        /// </summary>
        public static List<IExportData> AllDataForUpload() {
            List<IExportData> list = new List<IExportData>(4);
            IDataManager dm = MessageBoard.DataManager;
            IDataStatement statement;
            BehaviourComments instance;
            string id;

            string sql = string.Format("select ID from {0} where InSync != 1","tblBehaviourComments");
            statement = dm.CreateStatement(sql);
            if( statement != null ) {
                statement.Open();
                while( statement.ReadRow() ) {
                    id = statement.ColumnString(0);
                    instance = new BehaviourComments();
                    instance.LoadData(id);
                    list.Add(instance);
                }
                statement.Close();
            }
            return list;
        }

        public Dictionary<String,object> JSONRow() {
            Dictionary<String,object> row = new Dictionary<String,object>(8);
            string action;

            // A deleted row sends only ACTION and ID. Otherwise the data columns are sent, with A
            // for a row still New or U for any other row.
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
                row.Add("Comment",Comment);
                row.Add("OrderNo",OrderNo);
                row.Add("IsDisabled",IsDisabled);
                row.Add("CreatorID",CreatorID);
                row.Add("IsDeleted",IsDeleted);
            }
            row.Add("ACTION",action);
            row.Add("ID",ID);
            return row;
        }


    }
}
