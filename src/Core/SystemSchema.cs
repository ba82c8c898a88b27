namespace Lanvoza.Core
{
    /// <summary>
    /// The system database, one file for all users (system.db in the data folder): the users
    /// that have signed in on this machine (tblUser) and the last sign-in (tblSettings).
    /// </summary>
    public static class SystemSchema
    {
        /// <summary>
        /// Opens the system database through db, creating the file and its tables when missing.
        /// </summary>
        public static void OpenDatabase(IDataManager db, IFileManager fm)
        {
            db.OpenDatabase(fm.DocumentsPath() + "system.db");
            db.Execute("create table if not exists tblUser (" +
                " SchoolIdentifier text not null, UserID integer not null, UserKey text," +
                " Password text, UserType integer, LastSync text," +
                " primary key (SchoolIdentifier, UserID))");
            db.Execute("create table if not exists tblSettings (" +
                " LastSchoolIdentifier text, LastUserID integer)");
        }

        /// <summary>
        /// The ID of the user of that school with that key and password, or 0 when there is none.
        /// </summary>
        public static int IsValidUser(string userKey, string password, string schoolIdentifier)
        {
            IDataManager db = MessageBoard.SystemDataManager;
            int userID = 0;
            IDataStatement statement = db.CreateStatement(
                "select UserID from tblUser where SchoolIdentifier = ? and UserKey = ? and Password = ?");
            if (statement != null)
            {
                statement.AddParameterWithString(schoolIdentifier);
                statement.AddParameterWithString(userKey);
                statement.AddParameterWithString(db.Hash(password));
                statement.Open();
                if (statement.ReadRow())
                    userID = statement.ColumnInt(0);
                statement.Close();
            }
            return userID;
        }
    }
}
