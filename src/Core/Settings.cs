using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// The last sign-in (school and user), kept in the system database's tblSettings.
    /// </summary>
    public class Settings : App4SystemObject
    {
        public string LastSchoolIdentifier { get; set; }
        public int LastUserID { get; set; }

        // Reads the last sign-in; with none, both stay empty.
        public void LoadData()
        {
            IDataStatement statement = dataManager.CreateStatement("select LastSchoolIdentifier,LastUserID from tblSettings");
            if (statement != null)
            {
                statement.Open();
                statement.ReadRow();
                LastSchoolIdentifier = statement.ColumnString(0);
                LastUserID = statement.ColumnInt(1);
                statement.Close();
            }
        }

        public void SaveData()
        {
            dataManager.Execute("delete from tblSettings");
            IDataStatement statement = dataManager.CreateStatement("insert into tblSettings (LastSchoolIdentifier,LastUserID) values (?,?)");
            statement.AddParameterWithString(LastSchoolIdentifier);
            statement.AddParameterWithInt(LastUserID);
            statement.ExecuteNonQuery();
            statement.Close();
        }

        // The Login row names the school and user signing in.
        public void Import(JObject row)
        {
            LastSchoolIdentifier = sanitizeString(row, "SchoolIdentifier");
            LastUserID = sanitizeInt(row, "UserID");
            SaveData();
        }
    }
}
