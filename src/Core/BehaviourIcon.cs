/*
 * Maps a row of tblBehaviourIcon to an object and writes rows that arrive from import into the
 * local database. Import either deletes the local record or fills the properties and calls
 * SaveData, which inserts or updates depending on IsNew. The type has no InSync column and does
 * not implement IExportData, so nothing here builds upload rows.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core 
{
    public class BehaviourIcon : App4ImportObject
    {
        public string ID { get; set; }
        public string IconName { get; set; }
        public int IsNegative { get; set; }
        public int IsDeleted { get; set; }
        public int OrderNo { get; set; }
        public int IsDisabled { get; set; }
        public int CreatorID { get; set; }
        public bool IsNew { get; set; }

        /// <summary>
        /// Reports SyncFlags.None, so this type names no dependent area as affected by its imports.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get {return SyncFlags.None;}
        }

        /// <summary>
        /// Columns are read by position in select-list order, and IsDeleted is read as an int
        /// rather than a bool. IsNew is cleared so that the next SaveData issues an update.
        /// </summary>
        public void LoadData( string forID )
        {
            IDataStatement statement;

            StringBuilder sb = new StringBuilder(100);
            sb.Append("select");
            sb.Append("    IconName,IsNegative,IsDeleted,OrderNo,IsDisabled,CreatorID");
            sb.Append("  from tblBehaviourIcon");
            sb.Append(" where ID = ?");

            statement = dataManager.CreateStatement(sb.ToString());
            if( statement != null ) {
                statement.AddParameterWithString(forID);
                statement.Open();
                statement.ReadRow();

                IsNew = false;
                ID = forID;
                IconName = statement.ColumnString(0);
                IsNegative = statement.ColumnInt(1);
                IsDeleted = statement.ColumnInt(2);
                OrderNo = statement.ColumnInt(3);
                IsDisabled = statement.ColumnInt(4);
                CreatorID = statement.ColumnInt(5);
                statement.Close();
            }
        }

        /// <summary>
        /// Insert and update use the same seven values; only where ID is bound differs. IsNew is
        /// cleared only after a write that did not throw.
        /// </summary>
        public void SaveData() {
            IDataStatement statement;

            StringBuilder sb = new StringBuilder(180);

            if( IsNew ) {
                sb.Append("insert into tblBehaviourIcon (");
                sb.Append("  ID, IconName,IsNegative,IsDeleted,OrderNo,");
                sb.Append("  IsDisabled,CreatorID)");
                sb.Append(" values (?, ?,?,?,?, ?,?)");
            }
            else {
                sb.Append("update tblBehaviourIcon set");
                sb.Append("  IconName = ?,IsNegative = ?,IsDeleted = ?,OrderNo = ?,");
                sb.Append("  IsDisabled = ?,CreatorID = ?");
                sb.Append("  where ID = ?");
            }

            statement = dataManager.CreateStatement(sb.ToString());
            if( statement != null  ) {
                // The insert binds ID first, and the update binds it last for its where clause,
                // matching the positional placeholders.
                if( IsNew ) {
                    statement.AddParameterWithString(ID);
                }
                statement.AddParameterWithString(IconName);
                statement.AddParameterWithInt(IsNegative);
                statement.AddParameterWithInt(IsDeleted);
                statement.AddParameterWithInt(OrderNo);
                statement.AddParameterWithInt(IsDisabled);
                statement.AddParameterWithInt(CreatorID);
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
                IsNew = false;
            }
        }

        public override void Import( JObject row )
        {
            string action;
            string id;

            action = sanitizeString(row,"ACTION");
            id = sanitizeString(row,"ID");
            // D deletes the local row and A inserts; any other action value overwrites the
            // existing row with the incoming columns.
            if( action == "D" ) {
                dataManager.DeleteRecord(id,"tblBehaviourIcon");
                return;
            }
            IsNew  = (action == "A");
            ID = id;
            IconName = sanitizeString(row,"IconName");
            IsNegative = sanitizeInt(row,"IsNegative");
            IsDeleted = sanitizeInt(row,"IsDeleted");
            OrderNo = sanitizeInt(row,"OrderNo");
            IsDisabled = sanitizeInt(row,"IsDisabled");
            CreatorID = sanitizeInt(row,"CreatorID");

            // Unlike the comment rows, no sync state is involved here: the parameterless SaveData
            // writes the columns as received.
            SaveData();
        }
    }
}
