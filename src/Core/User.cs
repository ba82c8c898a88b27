/*
 * Keeps tblUser's ID-to-UserType rows in the user database. Import, driven by sync rows, deletes
 * or upserts a row, and LoadData reads one back by ID.
 */
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// Which kind of person a user ID belongs to (tblUser of the user database).
    /// </summary>
    public class User : App4ImportObject
    {
        public int ID { get; set; }
        public UserType UserType { get; set; }

        public override SyncFlags ImpactedFlags
        {
            // No sync flags are reported for a user row, whether it is inserted or deleted.
            get { return SyncFlags.None; }
        }

        // An unknown ID reads as UserType.None.
        public void LoadData(int forID)
        {
            // ID is set even when no row matches.
            ID = forID;
            IDataStatement statement = dataManager.CreateStatement("select UserType from tblUser where ID = ?");
            if (statement != null)
            {
                statement.AddParameterWithInt(forID);
                statement.Open();
                statement.ReadRow();
                // The stored int is cast without a range check, so any number becomes a UserType
                // value.
                UserType = (UserType)statement.ColumnInt(0);
                statement.Close();
            }
        }

        public override void Import(JObject row)
        {
            string action = sanitizeString(row, "ACTION");
            ID = sanitizeInt(row, "ID");
            if (action == "D")
            {
                dataManager.DeleteRecord(ID, "tblUser");
                return;
            }
            // As in LoadData, the int from the row becomes the enum without a check.
            UserType = (UserType)sanitizeInt(row, "UserType");
            IDataStatement statement = dataManager.CreateStatement("insert or replace into tblUser (ID,UserType) values (?,?)");
            statement.AddParameterWithInt(ID);
            statement.AddParameterWithInt((int)UserType);
            statement.ExecuteNonQuery();
            statement.Close();
        }
    }
}
