/*
 * Holds the school's settings row. LoadData reads tblSchool's lowest-ID row through the inherited
 * dataManager, and SaveData writes the properties back as one row. Import, called for each sync
 * row, either deletes the row named by ID or fills every property from the row, saves it and
 * publishes the object as MessageBoard.School. All three use the fifteen-column order given by
 * Columns, so parameter positions and ColumnX indexes follow that list.
 */
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// The school's one row of tblSchool: what it enables, its terms for the tabs and the server
    /// folders its files come from.
    /// </summary>
    public class School : App4ImportObject
    {
        #region Properties

        public int ID { get; set; }
        public bool AllowTeacherMessages { get; set; }
        public bool EnableRollMarking { get; set; }
        public bool EnableBehaviour { get; set; }
        public string AssignmentTerminology { get; set; }
        public string HomeworkTerminology { get; set; }
        public string LessonPlanTerminology { get; set; }
        public string Tab3Terminology { get; set; }
        public string AwardsTerminology { get; set; }
        public string StudentPhotosPath { get; set; }
        public string BehaviourPath { get; set; }
        public string CoverPath { get; set; }
        public string ImagePath { get; set; }
        public string InfoPath { get; set; }
        public string HelpPath { get; set; }

        /// <summary>
        /// The same flags are reported for a delete as for an update, since the property does not
        /// depend on the row.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.Settings | SyncFlags.Tabs | SyncFlags.Students; }
        }

        #endregion

        #region Load/Save

        /// <summary>
        /// The select and the insert share this list. Adding a column means adding a ColumnX read
        /// at the next index, a ? in SaveData and a parameter in the same place.
        /// </summary>
        private const string Columns =
            "ID,AllowTeacherMessages,EnableRollMarking,EnableBehaviour," +
            "AssignmentTerminology,HomeworkTerminology,LessonPlanTerminology,Tab3Terminology,AwardsTerminology," +
            "StudentPhotosPath,BehaviourPath,CoverPath,ImagePath,InfoPath,HelpPath";

        // Reads the school's row; with none, everything stays empty.
        public void LoadData()
        {
            // When there are several rows, only the one with the smallest ID is read.
            IDataStatement statement = dataManager.CreateStatement("select " + Columns + " from tblSchool order by ID limit 1");
            if (statement != null)
            {
                statement.Open();
                statement.ReadRow();
                // Column indexes are the positions in Columns: 0 is ID, 9 is StudentPhotosPath and
                // 14 is HelpPath.
                ID = statement.ColumnInt(0);
                AllowTeacherMessages = statement.ColumnBool(1);
                EnableRollMarking = statement.ColumnBool(2);
                EnableBehaviour = statement.ColumnBool(3);
                AssignmentTerminology = statement.ColumnString(4);
                HomeworkTerminology = statement.ColumnString(5);
                LessonPlanTerminology = statement.ColumnString(6);
                Tab3Terminology = statement.ColumnString(7);
                AwardsTerminology = statement.ColumnString(8);
                StudentPhotosPath = statement.ColumnString(9);
                BehaviourPath = statement.ColumnString(10);
                CoverPath = statement.ColumnString(11);
                ImagePath = statement.ColumnString(12);
                InfoPath = statement.ColumnString(13);
                HelpPath = statement.ColumnString(14);
                statement.Close();
            }
        }

        public void SaveData()
        {
            StringBuilder sql = new StringBuilder(400);
            sql.AppendFormat("insert or replace into tblSchool ({0})", Columns);
            // There are fifteen placeholders, one per column of Columns, grouped as ID, the three
            // flags, the five terms and the six paths.
            sql.Append(" values (?, ?,?,?, ?,?,?,?,?, ?,?,?,?,?,?)");
            IDataStatement statement = dataManager.CreateStatement(sql.ToString());
            if (statement != null)
            {
                // Parameters bind by position, so this order must stay the order of Columns.
                statement.AddParameterWithInt(ID);
                statement.AddParameterWithBool(AllowTeacherMessages);
                statement.AddParameterWithBool(EnableRollMarking);
                statement.AddParameterWithBool(EnableBehaviour);
                statement.AddParameterWithString(AssignmentTerminology);
                statement.AddParameterWithString(HomeworkTerminology);
                statement.AddParameterWithString(LessonPlanTerminology);
                statement.AddParameterWithString(Tab3Terminology);
                statement.AddParameterWithString(AwardsTerminology);
                statement.AddParameterWithString(StudentPhotosPath);
                statement.AddParameterWithString(BehaviourPath);
                statement.AddParameterWithString(CoverPath);
                statement.AddParameterWithString(ImagePath);
                statement.AddParameterWithString(InfoPath);
                statement.AddParameterWithString(HelpPath);
                // insert or replace writes the whole row, so every column takes the current
                // property's value.
                statement.ExecuteNonQuery();
                statement.Close();
            }
        }

        #endregion

        #region Sync

        public override void Import(JObject row)
        {
            // ACTION "D" marks a deletion; any other value is taken as an insert or update.
            string action = sanitizeString(row, "ACTION");
            ID = sanitizeInt(row, "ID");
            if (action == "D")
            {
                // A delete reads only ID. The other properties keep their earlier values, and
                // MessageBoard.School is not changed.
                dataManager.DeleteRecord(ID, "tblSchool");
                return;
            }
            // Each field is read under the same name as its column.
            AllowTeacherMessages = sanitizeBool(row, "AllowTeacherMessages");
            EnableRollMarking = sanitizeBool(row, "EnableRollMarking");
            EnableBehaviour = sanitizeBool(row, "EnableBehaviour");
            AssignmentTerminology = sanitizeString(row, "AssignmentTerminology");
            HomeworkTerminology = sanitizeString(row, "HomeworkTerminology");
            LessonPlanTerminology = sanitizeString(row, "LessonPlanTerminology");
            Tab3Terminology = sanitizeString(row, "Tab3Terminology");
            AwardsTerminology = sanitizeString(row, "AwardsTerminology");
            StudentPhotosPath = sanitizeString(row, "StudentPhotosPath");
            BehaviourPath = sanitizeString(row, "BehaviourPath");
            CoverPath = sanitizeString(row, "CoverPath");
            ImagePath = sanitizeString(row, "ImagePath");
            InfoPath = sanitizeString(row, "InfoPath");
            HelpPath = sanitizeString(row, "HelpPath");
            // The save runs before MessageBoard.School is set, so a save that throws leaves the
            // board's school as it was.
            SaveData();
            // The rows imported after this one read the school's server folders.
            MessageBoard.School = this;
        }

        #endregion
    }
}
