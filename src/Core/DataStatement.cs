/*
 * Holds one command and its reader on a shared SQLite connection for a prepare, bind, run, read,
 * close cycle. The order is: CreateStatement, then the AddParameter calls in ? order, then either
 * ExecuteNonQuery or Open and ReadRow, then the Column readers, then Close. The current-row flag
 * guards every column read, so a read before the first row or after the last gives the empty value
 * instead of throwing. Booleans go in as 0 or 1 and floats as doubles, and the readers accept
 * either stored numbers or numeric text.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Lanvoza.Core
{
    /// <summary>
    /// IDataStatement over System.Data.SQLite. Parameters bind to the ? places in the order they
    /// are added; dates go in as ANSI text. Reading a column with no current row gives null, 0,
    /// false or DateTime.MinValue.
    /// </summary>
    public class DataStatement : IDataStatement
    {
        private readonly SQLiteConnection _connection;
        private SQLiteCommand _command;
        private SQLiteDataReader _reader;
        /// <summary>
        /// True only after a ReadRow that found a row; Open and Close reset it.
        /// </summary>
        private bool _hasRow;

        public DataStatement(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public void CreateStatement(string SQL)
        {
            // Closing first lets one statement be reused for new SQL without keeping the old
            // command or reader alive.
            Close();
            _command = new SQLiteCommand(SQL, _connection);
        }

        #region Parameters

        private void Add(DbType type, object value)
        {
            // A null string is bound as SQL NULL, not as empty text.
            _command.Parameters.Add(new SQLiteParameter(type) { Value = value ?? DBNull.Value });
        }

        public void AddParameterWithString(string value)
        {
            Add(DbType.String, value);
        }

        public void AddParameterWithInt(int value)
        {
            Add(DbType.Int32, value);
        }

        public void AddParameterWithBool(bool value)
        {
            // Stored as 1 or 0, so ColumnBool and SQL tests such as IsDeleted = 1 read it back.
            Add(DbType.Int32, value ? 1 : 0);
        }

        public void AddParameterWithDateTime(DateTime value)
        {
            // Text in yyyy-MM-dd HH:mm:ss compares in date order, and ColumnDateTime parses it
            // back.
            Add(DbType.String, value.formatAnsiDateTime());
        }

        public void AddParameterWithDate(DateTime value)
        {
            Add(DbType.String, value.formatAnsiDate());
        }

        public void AddParameterWithDouble(double value)
        {
            Add(DbType.Double, value);
        }

        public void AddParameterWithFloat(float value)
        {
            Add(DbType.Double, (double)value);
        }

        #endregion

        #region Running

        public void Open()
        {
            _reader = _command.ExecuteReader();
            _hasRow = false;
        }

        // A statement not yet opened opens on its first ReadRow, as callers that skip Open expect.
        public bool ReadRow()
        {
            if (_reader == null && _command != null)
                Open();
            // Once Read returns false the flag stays false, so the Column methods give empty
            // values instead of reading past the end.
            _hasRow = _reader != null && _reader.Read();
            return _hasRow;
        }

        public void ExecuteNonQuery()
        {
            _command.ExecuteNonQuery();
        }

        public void Close()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
            if (_command != null)
            {
                _command.Dispose();
                _command = null;
            }
            _hasRow = false;
        }

        #endregion

        #region Columns

        // The column's value, or null when there is no row or the value is null.
        private object Value(int column)
        {
            if (!_hasRow)
                return null;
            object value = _reader.GetValue(column);
            // A SQL NULL comes back as DBNull; turning it into null lets every reader use one null
            // test.
            return value is DBNull ? null : value;
        }

        public string ColumnString(int column)
        {
            object value = Value(column);
            // Invariant culture keeps a stored 2.5 as "2.5" whatever the machine's locale.
            return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public int ColumnInt(int column)
        {
            return ToInt(Value(column));
        }

        // A stored number or numeric text as an int; null gives 0.
        internal static int ToInt(object value)
        {
            if (value is string)
                return Utils.ToInt(value);
            // SQLite integers arrive as long, so Convert.ToInt32 throws OverflowException for
            // values outside the int range.
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public bool ColumnBool(int column)
        {
            object value = Value(column);
            if (value is string)
                return Utils.ToBool(value);
            // A stored 2 or -1 reads true; only 0 and null read false.
            return value != null && Convert.ToInt64(value) != 0;
        }

        public double ColumnDouble(int column)
        {
            object value = Value(column);
            if (value is string)
                return Utils.ToFloat(value);
            return value == null ? 0 : Convert.ToDouble(value);
        }

        public float ColumnFloat(int column)
        {
            return (float)ColumnDouble(column);
        }

        public DateTime ColumnDateTime(int column)
        {
            object value = Value(column);
            if (value is DateTime)
                return (DateTime)value;
            // A stored DateTime is used as it is; other values are parsed as ANSI text, where
            // unreadable text gives MinValue.
            return value == null ? DateTime.MinValue : Convert.ToString(value).ToAnsiDateTime();
        }

        // Only the date part of the stored value.
        public DateTime ColumnDate(int column)
        {
            // A stored "2025-03-03 09:30:00" gives 2025-03-03 at midnight.
            return ColumnDateTime(column).Date;
        }

        #endregion
    }
}
