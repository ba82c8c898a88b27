/*
 * Supporting objects for the sync exchange. ObjectFactory uses reflection to turn a class name
 * received from sync into an importer or exporter. ParentLogin applies login data by importing
 * settings before the user. Password checks a password change, exports the new value and stores
 * the server's value through the system data manager. Person tracks edits to a few profile fields
 * against a snapshot. The results class handles acknowledgement rows: each one marks the named
 * table's row as in sync, except Password, which is saved instead.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Lanvoza.Core {
    public static class ObjectFactory
    {
        /// <summary>
        /// Looks up the type within the Lanvoza.Core namespace. If the name is unknown,
        /// Type.GetType returns null and Activator.CreateInstance throws. If the type does not
        /// implement the interface, the "as" cast yields null.
        /// </summary>
        static public IImportData CreateImportObjectFromString(string className)
        {
            var t = Type.GetType("Lanvoza.Core." + className);
            return Activator.CreateInstance(t) as IImportData;
        }

        static public IExportData CreateExportObjectFromString(string className)
        {
            var t = Type.GetType("Lanvoza.Core." + className);
            return Activator.CreateInstance(t) as IExportData;
        }
    }


    public class ParentLogin : App4ImportObject
    {
        /// This class does not manage a database object ... used for logging in
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }

        /// <summary>
        /// Settings are imported before the user is built, and the user is assigned as the current
        /// user without being written to the database.
        /// </summary>
        public override void Import(JObject row)
        {
            try
            {
                //	Do this first, needed for remainder
                Settings settings = MessageBoard.Settings;
                settings.Import(row);

                UserLogin user = new UserLogin();
                user.ImportWithoutSaving(row);

                MessageBoard.CurrentUser = user;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    public class App4SystemObject : App4BaseObject
    {
        /// <summary>
        /// Captured once at construction from SystemDataManager, so derived classes read and write
        /// the system store rather than MessageBoard.DataManager.
        /// </summary>
        private readonly IDataManager _dataManager;

        public App4SystemObject()
        {
            _dataManager = MessageBoard.SystemDataManager;
        }

        protected IDataManager dataManager
        {
            get { return _dataManager; }
        }
    }

    public class Password : App4SystemObject, IExportData
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
        /// <summary>
        /// All three checks must pass, including the confirmation exactly matching the new
        /// password.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                var result = false;

                if (IsValid(DataItem.Password_OldPassword) &&
                    IsValid(DataItem.Password_NewPassword) &&
                    IsValid(DataItem.Password_Confirm))
                {
                    result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// Items other than the three password fields return false.
        /// </summary>
        public bool IsValid(DataItem item)
        {
            var result = false;

            switch(item)
            {
                case DataItem.Password_OldPassword:
                    result = OldPassword.IsSomething();
                    break;
                case DataItem.Password_NewPassword:
                    result = NewPassword.IsSomething();
                    break;
                case DataItem.Password_Confirm:
                    result = ConfirmPassword.IsSomething() && ConfirmPassword == NewPassword;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Hashes the entered old password with the main data manager and compares it to the
        /// current user's stored password.
        /// </summary>
        public bool IsAuthorized
        {
            get
            {
                var hash = MessageBoard.DataManager.Hash(OldPassword);
                return hash == MessageBoard.CurrentUser.Password;
            }
        }
        /// <summary>
        /// Writes the server-supplied Password value into the current user and into tblUser, keyed
        /// by the last school identifier and user ID held in Settings.
        /// </summary>
        public void Save(JObject row)
        {
            IDataStatement cmd;
            var sql = new StringBuilder(100);

            var pwd = sanitizeString(row, "Password");
            MessageBoard.CurrentUser.Password = pwd;

            sql.Append("update tblUser set Password = ? where SchoolIdentifier = ? and UserID = ?");

            cmd = dataManager.CreateStatement(sql.ToString());

            cmd.AddParameterWithString(pwd);
            cmd.AddParameterWithString(MessageBoard.Settings.LastSchoolIdentifier);
            cmd.AddParameterWithInt(MessageBoard.Settings.LastUserID);

            cmd.ExecuteNonQuery();
            cmd.Close();
        }
        /// <summary>
        /// Always exports an update with no ID: the hash of the new password plus its Base64 form.
        /// </summary>
        public Dictionary<string, object> JSONRow()
        {
            IDataManager dm = MessageBoard.DataManager;

            return new Dictionary<string, object>(7)
            {
                { "ACTION", "U" },
                { "Password", dm.Hash(NewPassword) },
                { "ADPassword", dm.Base64Encode(NewPassword) }
            };
        }
        /// <summary>
        /// The upload batch is just this one object.
        /// </summary>
        public List<IExportData> AllDataForUpload()
        {
            return new List<IExportData>(1) { this };
        }
    }

    /// <summary>
    /// Snapshot of the four fields the user can edit, used by IsDirty and Restore.
    /// </summary>
    public class Person : App4ImportObject
    {
        private string zPreferredName;
        private DateTime zDOB;
        private string zEmailAddress;
        private string zCoverImage;

        public Person() { }
        #region properties
        public int ID { get; set; }
        public bool IsNew { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PreferredName { get; set; }
        public DateTime DOB { get; set; }
        public string MobilePhone { get; set; }
        public string BloodType { get; set; }
        public string Allergies { get; set; }
        public string GeneralInfo { get; set; }
        public string EmailAddress { get; set; }
        public string HomePhone { get; set; }
        public DayOfWeek TimetableStartingDay { get; set; }
        public int DaysInTimeTable { get; set; }
        public int PeriodsPerDay { get; set; }
        public bool HasMorningRecess { get; set; }
        public bool HasLunch { get; set; }
        public bool HasAfternoonRecess { get; set; }
        public int PeriodNoOffset { get; set; }
        public bool ShowPeriodZero { get; set; }
        public string TimetablePDF { get; set; }
        public SyncState InSync { get; set; }
        public string CoverImage { get; set; }
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }
        #endregion

        #region extras
        /// <summary>
        /// Joins whichever names have content with one space between them. For example, only
        /// LastName "Ng" gives "Ng", and no names gives "".
        /// </summary>
        public string FullName
        {
            get
            {
                var result = new StringBuilder(100);

                if(FirstName.HasContent())
                    result.Append(FirstName);
                if(LastName.HasContent())
                {
                    if(result.Length > 0)
                        result.Append(" ");
                    result.Append(LastName);
                }
                return result.ToString();
            }
        }

        public string PreferredOrFirstName
        {
            get
            {
                if (PreferredName.HasContent()) return PreferredName;
                return FirstName;
            }
        }

        public string FullAndPreferredName
        {
            get { return Utils.FullAndPreferredName(FirstName, PreferredName, LastName); }
        }

        /// <summary>
        /// Formats the day number, its suffix from daySuffix and the full month name, with no year.
        /// The result is "" when DOB is unset.
        /// </summary>
        public string Birthday
        {
            get
            {
                var result = "";
                if(DOB.IsSomething())
                {
                    var suffix = DOB.daySuffix();

                    result = string.Format("{1}{2} {0:MMMM}", DOB, DOB.Day, suffix);
                }
                return result;
            }
        }
        #endregion

        #region editing support
        /// <summary>
        /// Captures the editable fields so that Restore can roll back and IsDirty can compare.
        /// </summary>
        public void SaveState()
        {
            zPreferredName = dataManager.Clone(PreferredName);
            zDOB = DOB;
            zEmailAddress = dataManager.Clone(EmailAddress);
            zCoverImage = dataManager.Clone(CoverImage);
        }
        public void Restore()
        {
            PreferredName = dataManager.Clone(zPreferredName);
            CoverImage = dataManager.Clone(zCoverImage);
            EmailAddress = dataManager.Clone(zEmailAddress);
            DOB = zDOB;
        }
        public bool IsDirty()
        {
            var result = true;

            if (PreferredName == zPreferredName &&
                DOB == zDOB &&
                EmailAddress == zEmailAddress &&
                CoverImage == zCoverImage)
            {
                result = false;
            }
            return result;
        }
        public bool IsValid()
        {
            return IsValid(DataItem.Person_EmailAddress);
        }
        /// <summary>
        /// An empty email address counts as valid; only a non-empty one is checked for format.
        /// </summary>
        public bool IsValid(DataItem dataItem)
        {
            var result = true;

            switch (dataItem)
            {
                case DataItem.Person_EmailAddress:
                    if(EmailAddress.IsSomething())
                        result = Utils.IsValidEmailAddress(EmailAddress);
                    break;

                default:
                    break;

            }

            return result;
        }
        #endregion

        #region sync
        public override void Import(JObject row)
        {
        }

        #endregion
    }

    /// <summary>
    /// Handles acknowledgement rows returned by the server, either marking the local row as in sync
    /// or saving a password.
    /// </summary>
    public class results : App4ImportObject
    {
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }

        public override void Import(JObject row)
        {
            var tableName = sanitizeString(row, "TableName");
            // Drops the first three characters of the table name, so "tblNote" becomes "Note"; the
            // name must be at least three characters long.
            var objectName = tableName.Substring(3);  //Remove tbl from the front of the name
            var keyType = ObjectKeyType(objectName);

            switch(keyType)
            {
                // A password acknowledgement is stored through Password.Save instead of updating a
                // sync column.
                case KeyType.Password:
                    var pwd = new Password();
                    pwd.Save(row);
                    break;
                default:
                    IDataManager dataManager = MessageBoard.DataManager;
                    IDataStatement cmd;
                    // Doubling any quote character keeps the table name a single quoted SQL
                    // identifier.
                    var sql = string.Format(
                        "update \"{0}\" set InSync = 1 where ID = ?",
                        tableName.Replace("\"", "\"\"")); //inSync  = 1 == Lanvoza.Core.SyncState.OK
                    cmd = dataManager.CreateStatement(sql);
                    switch (keyType)
                    {
                        case KeyType.Int:
                            var intID = sanitizeInt(row, "ID");
                            cmd.AddParameterWithInt(intID);
                            break;
                        case KeyType.String:
                            var stringID = sanitizeString(row, "ID");

                            cmd.AddParameterWithString(stringID);
                            break;
                        default:
                            // Never get here
                            if (AppConstants.Testing) Debugger.Break();
                            break;
                    }
                    try { cmd.ExecuteNonQuery(); }
                    finally { cmd.Close(); }
                    break;
            }

        }
        /// <summary>
        /// Matches exact, case-sensitive names. Staff, Contract and Announcement use integer keys,
        /// Password is handled separately, the other listed tables use string keys and any unlisted
        /// name gives None.
        /// </summary>
        private KeyType ObjectKeyType(string objectName)
        {
            if (objectName == "Behaviour" || objectName == "BehaviourComments" || objectName == "RollAttendance" || objectName == "RollAttendee")
            {
                return KeyType.String;
            }
            if (objectName == "Staff")
            {
                return KeyType.Int;
            }
            if (objectName == "StudentNotes")
            {
                return KeyType.String;
            }
            if (objectName == "LessonPlan")
            {
                return KeyType.String;
            }
            if (objectName == "Homework")
            {
                return KeyType.String;
            }
            if (objectName == "Appointment")
            {
                return KeyType.String;
            }
            if (objectName == "Assignment")
            {
                return KeyType.String;
            }
            if (objectName == "Notebook")
            {
                return KeyType.String;
            }
            if (objectName == "CalendarType")
            {
                return KeyType.String;
            }
            if (objectName == "Journal")
            {
                return KeyType.String;
            }
            if (objectName == "Doodle")
            {
                return KeyType.String;
            }
            if (objectName == "Contract")
            {
                return KeyType.Int;
            }
            if (objectName == "Guardian")
            {
                return KeyType.String;
            }
            if (objectName == "Password")
            {
                return KeyType.Password;
            }
            if (objectName == "Announcement")
            {
                return KeyType.Int;
            }
            if (objectName == "Note")
            {
                return KeyType.String;
            }
            return KeyType.None;
        }
    }
}
