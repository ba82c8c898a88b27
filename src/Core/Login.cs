/*
 * Handles the login row received through sync. Import applies it to the settings and to a new
 * current user, then OpenDatabase opens that user's database and loads the current teacher and
 * school.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Lanvoza.Core
{
    public class Login : App4ImportObject
    {
        #region Sync

        public override SyncFlags ImpactedFlags { get { return SyncFlags.None; } }


        public override void Import(JObject row)
        {
            try
            {

                Settings settings = MessageBoard.Settings;

                settings.Import(row);

                UserLogin currentUser = new UserLogin();

                currentUser.Import(row);

                MessageBoard.CurrentUser = currentUser;
                this.OpenDatabase(settings);

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public void OpenDatabase(Settings settings)
        {
            // The file name joins the user folder, the last school identifier and the user ID, so
            // each school and user pair gets its own database. The open database is closed first,
            // and the teacher and school load only after both managers have opened the file.
            MessageBoard.FileManager.SetUserFolder(settings.LastSchoolIdentifier, settings.LastUserID);
            string filename = String.Format("{0}{1}_{2}.db", MessageBoard.FileManager.UserPath(),settings.LastSchoolIdentifier , settings.LastUserID.ToString());
            MessageBoard.DataManager.CloseDatabase();
            Schema.OpenDatabase(MessageBoard.DataManager, MessageBoard.FileManager, filename);
            MessageBoard.DownloadDataManager.OpenDatabase(filename);
            MessageBoard.CurrentTeacher = new Staff();
            MessageBoard.CurrentTeacher.LoadData(settings.LastUserID);
            MessageBoard.School = new School();
            MessageBoard.School.LoadData();

        }

        #endregion
    }
}
