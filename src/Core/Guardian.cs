/*
 * Keeps one guardian row of tblGuardian in step with the server and the screens. Import reads a
 * JSON row from the server, then either deletes the local row or overwrites it through SaveData.
 * LoadData reads a row back by its text ID. The name properties join the stored parts with single
 * spaces and skip the blank ones.
 */
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// A student's parent or guardian (tblGuardian, text ID).
    /// </summary>
    public class Guardian : App4ImportObject
    {
        #region Properties

        public string ID { get; set; }
        public int StudentID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PreferredName { get; set; }
        public string eMailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public bool IsEmergencyContact { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Imports of guardians report both the guardian flag and the student flag as affected.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.Guardians | SyncFlags.Students; }
        }

        // "Jane Smith"
        public string FullName
        {
            get { return Join(FirstName, LastName); }
        }

        // "Mrs Jane Smith"
        public string FormalName
        {
            get { return Join(Title, FullName); }
        }

        private static string Join(string first, string second)
        {
            if (first.HasContent() && second.HasContent())
                return first + " " + second;
            // With one part blank the other stands alone, so a null Title with FullName "Jane
            // Smith" gives "Jane Smith"; two null parts give "".
            return first.HasContent() ? first : second ?? "";
        }

        #endregion

        #region Load/Save

        public void LoadData(string forID)
        {
            StringBuilder sql = new StringBuilder(150);
            sql.Append("select StudentID,Title,FirstName,LastName,PreferredName,");
            sql.Append("eMailAddress,PhoneNumber,IsEmergencyContact,IsDeleted");
            sql.Append(" from tblGuardian where ID = ?");
            IDataStatement statement = dataManager.CreateStatement(sql.ToString());
            // With no open database CreateStatement returns null, and the object is left
            // unchanged.
            if (statement != null)
            {
                statement.AddParameterWithString(forID);
                statement.Open();
                // With no matching row the column reads give null, 0 and false, so the fields are
                // blanked and ID still takes forID.
                statement.ReadRow();
                ID = forID;
                StudentID = statement.ColumnInt(0);
                Title = statement.ColumnString(1);
                FirstName = statement.ColumnString(2);
                LastName = statement.ColumnString(3);
                PreferredName = statement.ColumnString(4);
                eMailAddress = statement.ColumnString(5);
                PhoneNumber = statement.ColumnString(6);
                IsEmergencyContact = statement.ColumnBool(7);
                IsDeleted = statement.ColumnBool(8);
                statement.Close();
            }
        }

        public void SaveData()
        {
            StringBuilder sql = new StringBuilder(200);
            // insert or replace overwrites any row that clashes with this one on a unique or
            // primary key, so saving an existing guardian replaces it whole.
            sql.Append("insert or replace into tblGuardian (ID,StudentID,Title,FirstName,LastName,PreferredName,");
            sql.Append("eMailAddress,PhoneNumber,IsEmergencyContact,IsDeleted,InSync)");
            // InSync is written as the literal 1 and takes no parameter, so the ten ? values match
            // the ten properties bound below, in order.
            sql.Append(" values (?,?,?,?,?,?, ?,?,?,?,1)");
            IDataStatement statement = dataManager.CreateStatement(sql.ToString());
            if (statement != null)
            {
                statement.AddParameterWithString(ID);
                statement.AddParameterWithInt(StudentID);
                statement.AddParameterWithString(Title);
                statement.AddParameterWithString(FirstName);
                statement.AddParameterWithString(LastName);
                statement.AddParameterWithString(PreferredName);
                statement.AddParameterWithString(eMailAddress);
                statement.AddParameterWithString(PhoneNumber);
                statement.AddParameterWithBool(IsEmergencyContact);
                statement.AddParameterWithBool(IsDeleted);
                statement.ExecuteNonQuery();
                statement.Close();
            }
        }

        #endregion

        #region Sync

        public override void Import(JObject row)
        {
            string action = sanitizeString(row, "ACTION");
            ID = sanitizeString(row, "ID");
            // A "D" action removes the row by its text ID and skips the other fields; any other
            // action, or none, saves the row.
            if (action == "D")
            {
                // This is a real delete, not the IsDeleted flag that DisableRecord would set.
                dataManager.DeleteRecord(ID, "tblGuardian");
                return;
            }
            // Missing fields read as null, 0 or false, so a partial row overwrites the stored
            // values with those defaults.
            StudentID = sanitizeInt(row, "StudentID");
            Title = sanitizeString(row, "Title");
            FirstName = sanitizeString(row, "FirstName");
            LastName = sanitizeString(row, "LastName");
            PreferredName = sanitizeString(row, "PreferredName");
            eMailAddress = sanitizeString(row, "eMailAddress");
            PhoneNumber = sanitizeString(row, "PhoneNumber");
            IsEmergencyContact = sanitizeBool(row, "IsEmergencyContact");
            IsDeleted = sanitizeBool(row, "IsDeleted");
            SaveData();
        }

        #endregion
    }
}
