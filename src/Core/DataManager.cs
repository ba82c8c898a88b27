/*
 * Wraps a single SQLite connection that every method here shares. OpenDatabase must run before the
 * statement, query and record methods, and CloseDatabase or a later OpenDatabase releases the
 * connection. Plain SQL runs through short-lived commands, while CreateStatement hands the
 * connection to a DataStatement for parameterised reads and writes. The record helpers bind the
 * row ID as a ? parameter but put the table name into the SQL text in double quotes. The text
 * helpers hash and Base64-encode UTF-8 bytes, and read a null input as an empty string.
 */
using System;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Text;

namespace Lanvoza.Core
{
    /// <summary>
    /// IDataManager over one SQLite database file (System.Data.SQLite).
    /// </summary>
    public class DataManager : IDataManager
    {
        /// <summary>
        /// Null before OpenDatabase and after CloseDatabase; Execute, the value readers, the
        /// transaction calls and the record methods all need it open.
        /// </summary>
        private SQLiteConnection _connection;

        #region Database

        public string DatabaseFileName { get; private set; }

        public string DatabaseName
        {
            // GetFileNameWithoutExtension of "" is "", so with no database open the name is empty
            // and not null; "/data/lv_5/lv_5.db" gives "lv_5".
            get { return System.IO.Path.GetFileNameWithoutExtension(DatabaseFileName ?? ""); }
        }

        // Opening a file closes the one open before; a missing file is created.
        public void OpenDatabase(string dbFilename)
        {
            // Closing first releases any earlier connection, so only one is held at a time.
            CloseDatabase();
            _connection = new SQLiteConnection("Data Source=" + dbFilename);
            _connection.Open();
            // Set only after Open succeeds, so a failed open leaves DatabaseFileName null from the
            // CloseDatabase call.
            DatabaseFileName = dbFilename;
        }

        public void CloseDatabase()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
            DatabaseFileName = null;
        }

        // Null while no database is open.
        public IDataStatement CreateStatement(string SQL)
        {
            if (_connection == null)
                return null;
            DataStatement statement = new DataStatement(_connection);
            statement.CreateStatement(SQL);
            return statement;
        }

        public void Execute(string SQL)
        {
            using (SQLiteCommand command = new SQLiteCommand(SQL, _connection))
            {
                command.ExecuteNonQuery();
            }
        }

        // The first column of the first row as an int; 0 when there is none.
        public int ExecuteValue(string SQL)
        {
            // Scalar has already turned DBNull into null, which ToInt reads as 0; a stored long or
            // numeric text becomes an int.
            return DataStatement.ToInt(Scalar(SQL));
        }

        public string ExecuteText(string SQL)
        {
            object value = Scalar(SQL);
            return value == null ? null : Convert.ToString(value);
        }

        private object Scalar(string SQL)
        {
            using (SQLiteCommand command = new SQLiteCommand(SQL, _connection))
            {
                object value = command.ExecuteScalar();
                // ExecuteScalar gives null when there are no rows and DBNull for a SQL null; both
                // become null here, so callers test only one case.
                return value is DBNull ? null : value;
            }
        }

        public void BeginTransaction()
        {
            // Transactions are plain SQL on the shared connection, so every statement run between
            // Begin and Commit or Rollback joins them, DataStatement ones included.
            Execute("begin transaction");
        }

        public void CommitTransaction()
        {
            Execute("commit transaction");
        }

        public void RollbackTransaction()
        {
            Execute("rollback transaction");
        }

        #endregion

        #region Records

        public void DeleteRecord(string key, string tableName)
        {
            // A table name cannot be a parameter, so it is quoted into the text, while the ID
            // binds as the single ? value.
            RunOnID(string.Format("delete from \"{0}\" where ID = ?", tableName), key);
        }

        public void DeleteRecord(int ID, string tableName)
        {
            RunOnID(string.Format("delete from \"{0}\" where ID = ?", tableName), ID);
        }

        // Marks the row deleted and due for upload, as the hand-written deletes do.
        public void DisableRecord(string key, string tableName)
        {
            RunOnID(string.Format("update \"{0}\" set IsDeleted = 1, InSync = 2 where ID = ?", tableName), key);
        }

        public void DisableRecord(int ID, string tableName)
        {
            RunOnID(string.Format("update \"{0}\" set IsDeleted = 1, InSync = 2 where ID = ?", tableName), ID);
        }

        private void RunOnID(string SQL, object ID)
        {
            using (SQLiteCommand command = new SQLiteCommand(SQL, _connection))
            {
                // The parameter has no name, so it binds to the only ? in the SQL; the string and
                // int overloads both pass their ID through as object.
                command.Parameters.Add(new SQLiteParameter { Value = ID });
                command.ExecuteNonQuery();
            }
        }

        #endregion

        #region Texts

        // Strings cannot change, so the same one serves as its copy.
        public string Clone(string str)
        {
            return str;
        }

        // SHA-256 of the UTF-8 bytes as lowercase hex; the server hashes the same way.
        public string Hash(string str)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // A null input hashes like the empty string; the digest is 32 bytes, which is why
                // the capacity is 64 hex characters.
                byte[] bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                StringBuilder hex = new StringBuilder(64);
                foreach (byte b in bytes)
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        public string Base64Encode(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? ""));
        }

        public string Base64Decode(string str)
        {
            // Text that is not valid Base64 makes FromBase64String throw FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(str ?? ""));
        }

        // Nothing calls these.
        public string Encrypt(string str) { throw new NotSupportedException(); }
        public string Decrypt(string str64) { throw new NotSupportedException(); }
        public string EncryptPassword(string str) { throw new NotSupportedException(); }
        public string DecryptPassword(string str64) { throw new NotSupportedException(); }

        #endregion
    }
}
