/*
 * Caches a signed-in user in the system database's tblUser, whose key is (SchoolIdentifier,
 * UserID). Import takes a Login row and saves it, ImportWithoutSaving only fills the object,
 * LoadData reads a cached user back, and SaveSyncDate updates only the last-sync time.
 * SystemSchema.IsValidUser compares the stored Password with IDataManager.Hash of the typed
 * password.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// A user who has signed in on this machine: a row of the system database's tblUser, so that
    /// the next sign-in can be checked locally.
    /// </summary>
    public class UserLogin : App4SystemObject
    {
        public string SchoolIdentifier { get; set; }
        public int UserID { get; set; }
        public string UserKey { get; set; }
        // The password's hash (IDataManager.Hash).
        public string Password { get; set; }
        public UserType UserType { get; set; }
        // The server's time of the last sync, MinValue before the first.
        public DateTime LastSyncDate { get; set; }

        public void LoadData(int userID, string school)
        {
            IDataStatement statement = dataManager.CreateStatement(
                "select UserKey,Password,UserType,LastSync from tblUser where SchoolIdentifier = ? and UserID = ?");
            if (statement != null)
            {
                statement.AddParameterWithString(school);
                statement.AddParameterWithInt(userID);
                statement.Open();
                // The result of ReadRow is ignored, so an unknown user still gets SchoolIdentifier
                // and UserID set.
                statement.ReadRow();
                SchoolIdentifier = school;
                UserID = userID;
                UserKey = statement.ColumnString(0);
                Password = statement.ColumnString(1);
                UserType = (UserType)statement.ColumnInt(2);
                LastSyncDate = statement.ColumnDateTime(3);
                statement.Close();
            }
        }

        public void SaveData()
        {
            // insert or replace replaces any row with the same school and user ID, including its
            // LastSync.
            IDataStatement statement = dataManager.CreateStatement(
                "insert or replace into tblUser (SchoolIdentifier,UserID,UserKey,Password,UserType,LastSync) values (?,?,?,?,?,?)");
            statement.AddParameterWithString(SchoolIdentifier);
            statement.AddParameterWithInt(UserID);
            statement.AddParameterWithString(UserKey);
            statement.AddParameterWithString(Password);
            statement.AddParameterWithInt((int)UserType);
            // ImportWithoutSaving leaves LastSyncDate alone, so a saved Login row stores this
            // object's value, which is MinValue on a new object.
            statement.AddParameterWithDateTime(LastSyncDate);
            statement.ExecuteNonQuery();
            statement.Close();
        }

        // Takes the user from the server's Login row and keeps it in the system database.
        public void Import(JObject row)
        {
            ImportWithoutSaving(row);
            SaveData();
        }

        public void ImportWithoutSaving(JObject row)
        {
            SchoolIdentifier = sanitizeString(row, "SchoolIdentifier");
            UserID = sanitizeInt(row, "UserID");
            UserKey = sanitizeString(row, "UserKey");
            // The password is stored as sent, so a local sign-in matches only when this equals the
            // Hash of the typed password.
            Password = sanitizeString(row, "Password");
            // The row's int is cast without a range check.
            UserType = (UserType)sanitizeInt(row, "UserType");
        }

        public void SaveSyncDate(DateTime syncDate)
        {
            // The object is updated before the row. For a user never saved, the update matches no
            // row and changes only the object.
            LastSyncDate = syncDate;
            IDataStatement statement = dataManager.CreateStatement(
                "update tblUser set LastSync = ? where SchoolIdentifier = ? and UserID = ?");
            statement.AddParameterWithDateTime(syncDate);
            statement.AddParameterWithString(SchoolIdentifier);
            statement.AddParameterWithInt(UserID);
            statement.ExecuteNonQuery();
            statement.Close();
        }
    }
}
