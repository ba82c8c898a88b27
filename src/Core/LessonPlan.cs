/*
 * Keeps a lesson plan for a class, date and start time in tblLessonPlan and runs it through an
 * edit-and-sync cycle. LoadData or LoadNew fills the properties and then takes a snapshot through
 * SaveState. IsDirty compares against that snapshot, Restore rolls back to it, and SaveData writes
 * the row and takes a fresh one. Local saves mark a record for upload. AllDataForUpload collects
 * records whose InSync is not 1, and JSONRow turns each into an A, U or D row. Import writes
 * incoming rows with state OK. Static queries build the day's plans from the timetable and list
 * the classes still without a plan.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
  public class LessonPlan : App4ImportObject, IExportData
  {
      /// <summary>
      /// Backing field for ClassID. The z fields below hold the snapshot taken by SaveState.
      /// </summary>
      private int _classID;
        private int zClassID;
        private DateTime zForDate;
        private int zStartTime;
        private string zPlan;
        private string zHomeworkTitle;
        private string zHomework;
        private bool zHomeworkGenerated;


      public LessonPlan()
      {

      }


        public string ID { get; set; }
        public bool IsNew { get; set; }

      /// <summary>
      /// Setting a non-zero ClassID loads that Class to fill ClassName, so every such assignment
      /// costs a lookup. Zero clears ClassName without one. The loaders, Import and Restore all go
      /// through this setter.
      /// </summary>
      public int ClassID 
      { 
          get { return _classID; }
          set
          {
              _classID = value;
              if (_classID == 0)
              {
                  ClassName = "";
                  return;
              }

              Class c = new Class();
              c.LoadData(_classID);
              ClassName = c.ClassName;


          }
      }

        public DateTime ForDate { get; set; }
        public int StartTime { get; set; }
        public string Plan { get; set; }
        public string HomeworkTitle { get; set; }
        public string Homework { get; set; }
        public string Room { get; set; }
        public bool HomeworkGenerated { get; set; }
        public bool IsDeleted { get; set; }

        public string ClassName { get; set; }
        public SyncState InSync { get; set; }

        public override SyncFlags ImpactedFlags { get { return SyncFlags.LessonPlan; } }


        #region Misc


        /// <summary>
        /// True when the homework has a title and has not yet been generated.
        /// HomeworkHasBeenGenerated turns it false.
        /// </summary>
        public bool CanGenerateHomework
        {
            get
            {
                return (!this.HomeworkGenerated && this.HomeworkTitle.IsSomething());
            }
        }


        /// <summary>
        /// Joins class name, room and start time. Room is left out when empty, and the time when
        /// StartTime is 0 or less. For example, class "7B", room "Lab 2" and StartTime 0 give "7B,
        /// Lab 2".
        /// </summary>
        public string DisplayText
        {
            get
            {
                StringBuilder sbDesc = new StringBuilder(100);
                try
                {
                    sbDesc.Append(ClassName);
                }
                catch
                {
                    sbDesc.Append("???");
                }
                if (Room.IsSomething())
                {
                    sbDesc.AppendFormat(", {0}", Room);
                }
                if (StartTime > 0)
                {
                    sbDesc.AppendFormat(" ({0})", this.StartTime.formatTime(true));
                }

                return sbDesc.ToString();
            }
        }
        #endregion



        #region Load/Save
        /// <summary>
        /// Prepares an unsaved plan for forDate with a fresh ID and empty fields. InSync New makes
        /// later saves keep New and makes JSONRow report "A". The snapshot at the end keeps IsDirty
        /// false until something is changed.
        /// </summary>
        public void LoadNew(DateTime forDate)
        {
            IsNew = true;
            ID = Utils.NewID();
            ClassID = 0;
            ForDate = forDate;
            StartTime = 0;
            Plan = "";
            HomeworkTitle = "";
            Homework = "";
            Room = "";
            ClassName = "";

            this.InSync = SyncState.New;

            SaveState();
        }

      /// <summary>
      /// Loads the plan with ID forID from the first row the query returns and then snapshots it.
      /// Room is not read here; ListOfLessonPlans sets it from the timetable row.
      /// </summary>
      public void LoadData(string forID)
        {
            StringBuilder sbSQL = new StringBuilder(150);
            sbSQL.Append("select ClassID,ForDate,StartTime,Plan,HomeworkTitle,Homework,HomeworkGenerated,InSync,IsDeleted");
            sbSQL.Append(" from tblLessonPlan");
            sbSQL.Append(" where ID = ?");

            IDataStatement statement = dataManager.CreateStatement(sbSQL.ToString());
            if (statement != null)
            {
                statement.AddParameterWithString(forID);

                statement.Open();
                statement.ReadRow();
                IsNew = false;
                ID = forID;
                ClassID = statement.ColumnInt(0);
                ForDate = statement.ColumnDateTime(1);
                StartTime = statement.ColumnInt(2);
                Plan = statement.ColumnString(3);
                HomeworkTitle = statement.ColumnString(4);
                Homework = statement.ColumnString(5);
                HomeworkGenerated = statement.ColumnBool(6);
                InSync = (SyncState)statement.ColumnInt(7);
                IsDeleted = statement.ColumnBool(8);
                statement.Close();

                this.SaveState();
            }

        }

          /// <summary>
          /// Local saves mark the record with state Required.
          /// </summary>
          public void SaveData()
        {
            this.SaveData(SyncState.Required);
        }


        public void SaveData(SyncState syncState)
        {
            StringBuilder sbSQL = new StringBuilder(200);
            // A record that is still New keeps that state, so it is uploaded as an add. Otherwise
            // the state passed in is stored: Required for local edits and OK for imports.
            if (InSync != SyncState.New)
            {
                InSync = syncState;
            }

            // New rows are always written with IsDeleted 0, and the update leaves IsDeleted
            // untouched.
            if (IsNew)
            {
                sbSQL.Append("insert into tblLessonPlan (");
                sbSQL.Append("  ID, ClassID,ForDate,StartTime,Plan,");
                sbSQL.Append("  HomeworkTitle,Homework,HomeworkGenerated,");
                sbSQL.Append("  IsDeleted,InSync)");
                sbSQL.Append(" values (?, ?,?,?,?, ?,?,?, 0,?)");
            }
            else
            {
                sbSQL.Append("update tblLessonPlan set");
                sbSQL.Append("  ClassID = ?,ForDate = ?,StartTime = ?,Plan = ?,");
                sbSQL.Append("  HomeworkTitle = ?,Homework = ?,HomeworkGenerated = ?,");
                sbSQL.Append("  InSync = ?");
                sbSQL.Append("  where ID = ?");
            }

            IDataStatement statement = dataManager.CreateStatement(sbSQL.ToString());
            if (statement != null)
            {
                // ID is the first placeholder of the insert and the last of the update. It is
                // therefore bound before or after the eight shared values to match.
                if (IsNew)
                {
                    statement.AddParameterWithString(ID);
                }

                statement.AddParameterWithInt(ClassID);
                statement.AddParameterWithDate(ForDate);
                statement.AddParameterWithInt(StartTime);
                statement.AddParameterWithString(Plan);
                statement.AddParameterWithString(HomeworkTitle);
                statement.AddParameterWithString(Homework);
                statement.AddParameterWithBool(HomeworkGenerated);
                statement.AddParameterWithInt((int)InSync);
                if (!IsNew)
                {
                    statement.AddParameterWithString(ID);
                }

                // Failures are rethrown as a plain Exception with the original message, and the
                // statement is closed in every case. Only on success is the record marked existing
                // and snapshotted, which makes IsDirty false.
                try
                {
                    statement.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    statement.Close();
                }
                this.IsNew = false;
                SaveState();
            }

          }

        #endregion
        #region Deleting


        /// <summary>
        /// Goes through DisableRecord, whereas an imported "D" row goes through DeleteRecord.
        /// LoadData reads IsDeleted, and when it is set JSONRow reports "D".
        /// </summary>
        public void Delete()
        {
            dataManager.DisableRecord(ID, "tblLessonPlan");

        }

        /// <summary>
        /// Writes only these two columns instead of the whole row. It sets the same fields in
        /// memory without taking a new snapshot, so IsDirty turns true when the snapshot held
        /// HomeworkGenerated false.
        /// </summary>
        public void HomeworkHasBeenGenerated()
        {
            this.HomeworkGenerated = true;
            this.InSync = SyncState.Required;
            IDataStatement statement;

            string s = "update tblLessonPlan set HomeworkGenerated = 1, InSync = 2 where ID = ?";
            statement = dataManager.CreateStatement(s);
            statement.AddParameterWithString(ID);
            statement.ExecuteNonQuery();
            statement.Close();

        }

        #endregion
        #region State management

        /// <summary>
        /// Takes the snapshot that IsDirty compares against and Restore copies back. Room, InSync
        /// and IsDeleted are not part of it.
        /// </summary>
        public void SaveState()
        {
            zClassID = ClassID;
            zForDate = ForDate;
            zStartTime = StartTime;
            zPlan = dataManager.Clone(Plan);
            zHomeworkTitle = dataManager.Clone(HomeworkTitle);
            zHomework = dataManager.Clone(Homework);
            zHomeworkGenerated = HomeworkGenerated;

        }


        /// <summary>
        /// Copies class, date, start time and the three text fields back from the snapshot.
        /// Assigning ClassID reloads ClassName as well.
        /// </summary>
        public void Restore()
        {
            ClassID = zClassID;
            ForDate = zForDate;
            StartTime = zStartTime;
            Plan = dataManager.Clone(zPlan);
            HomeworkTitle = dataManager.Clone(zHomeworkTitle);
            Homework = dataManager.Clone(zHomework);

        }


        /// <summary>
        /// Strings compare by value, so retyping the same text leaves the plan clean.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                bool status = true;
                if (this.ClassID == zClassID 
                    && this.ForDate == zForDate 
                    && this.StartTime == zStartTime 
                    && this.Plan == zPlan
                    && this.HomeworkTitle == zHomeworkTitle 
                    && this.Homework == zHomework
                    && this.HomeworkGenerated == zHomeworkGenerated)
                {
                    status = false;
                }

                return status;
            }

        }


        /// <summary>
        /// A plan counts as complete only when it has changed since the last snapshot, has a class
        /// above 0 and has non-empty plan text. Homework is not checked here.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                bool status = false;

                if (IsDirty)
                {
                    if (this.IsValid(DataItem.LessonPlan_ClassID))
                    {
                        if (this.IsValid(DataItem.LessonPlan_Plan))
                        {
                            status = true;
                        }
                    }
                }

                return status;
            }
        }


        /// <summary>
        /// Items not listed in the switch are valid. A homework title is required only when
        /// homework text exists. For example, Homework "p. 12" with an empty title fails, while
        /// both fields empty passes.
        /// </summary>
        public bool IsValid(DataItem item)
        {
            bool status = true;

            switch (item)
            {
                case DataItem.LessonPlan_ClassID:
                    status = (this.ClassID > 0);
                    break;

                case DataItem.LessonPlan_Plan:
                    status = this.Plan.IsSomething();
                    break;

                case DataItem.LessonPlan_HomeworkTitle:
                    status = this.Homework.IsSomething() ? this.HomeworkTitle.IsSomething() : true;
                    break;
            }


            return status;
        }
        #endregion
        #region Sync
        /// <summary>
        /// Writes a row received through sync: "D" deletes by ID and returns, "A" inserts, and any
        /// other action updates. InSync is set to OK before saving, so SaveData stores OK instead
        /// of keeping New. HomeworkGenerated is not read from the row.
        /// </summary>
        public override void Import(JObject row)
        {

            string action = this.sanitizeString(row, "ACTION");
            string id = this.sanitizeString(row, "ID");

            if (action == "D")
            {
                dataManager.DeleteRecord(id, "tblLessonPlan");
                return;
            }
            else
            {
                this.IsNew = (action == "A");
                this.ID = id;
                this.ClassID = this.sanitizeInt(row, "ClassID");
                this.ForDate = this.sanitizeDateTime(row, "ForDate");
                this.StartTime = this.sanitizeInt(row, "StartTime");
                this.Plan = this.sanitizeString(row, "Plan");
                this.HomeworkTitle = this.sanitizeString(row, "HomeworkTitle");
                this.Homework = this.sanitizeString(row, "Homework");
                this.InSync = SyncState.OK;
            }


            this.SaveData(SyncState.OK);

        }


        /// <summary>
        /// Reads the ID of each plan whose InSync column is not 1, then loads it through LoadData.
        /// Each record therefore costs one extra query and also gets its ClassName looked up.
        /// </summary>
        public static List<IExportData> AllDataForUpload()
        {
            List<IExportData> items = new List<IExportData>(4);

            IDataManager manager = MessageBoard.DataManager;

            IDataStatement statement;
            LessonPlan item;


            string s = string.Format("select ID from tblLessonPlan where InSync != 1");
            statement = manager.CreateStatement(s);
            if (statement != null)
            {
                statement.Open();

                while (statement.ReadRow())
                {
                    s = statement.ColumnString(0);

                    item = new LessonPlan();
                    item.LoadData(s);

                    items.Add(item);
                }

                statement.Close();
            }


            return items;
        }



          /// <summary>
          /// Deleted plans yield only ACTION "D" and ID. Other plans yield "A" while InSync is New
          /// and "U" otherwise, plus the data fields, the date in ANSI form and the computed
          /// ClassName and DisplayText.
          /// </summary>
          public Dictionary<string, object> JSONRow()
        {
            Dictionary<string, object> row = new Dictionary<string, object>(12);

            string action;
            if (this.IsDeleted)
            {
                action = "D";
            }
            else
            {
                if (InSync == SyncState.New)
                {
                    action = "A";
                }
                else
                {
                    action = "U";
                }
                row.Add("ClassID", this.ClassID);
                row.Add("ForDate", this.ForDate.formatAnsiDate());
                row.Add("StartTime", this.StartTime);
                row.Add("Plan", this.Plan);
                row.Add("HomeworkTitle", this.HomeworkTitle);
                row.Add("Homework", this.Homework);
                row.Add("Room", this.Room);
                row.Add("IsDeleted", this.IsDeleted);
                row.Add("ClassName", this.ClassName);
                row.Add("DisplayText", this.DisplayText);

            }

            row.Add("ACTION", action);
            row.Add("ID", ID);

            return row;
        }

        #endregion
        #region Other



        /// <summary>
        /// Builds the plans shown for forDate from the timetable of that date's cycle day. For
        /// dates after yesterday the join to tblLessonPlan is a left join, so slots without a saved
        /// plan get a new, unsaved plan. For earlier dates it is an inner join, so only existing
        /// plans are returned.
        /// </summary>
        public static List<LessonPlan> ListOfLessonPlans(DateTime forDate)
        {
            IDataManager manager = MessageBoard.DataManager;
            IDataStatement statement;
            StringBuilder sbSQL;

            List<LessonPlan> items = new List<LessonPlan>(8);

            DateTime lastCycleDate = DateTime.Today.AddDays(-1);
            bool allowBackdatedLessonPlans = (forDate > lastCycleDate);

            string lpID, lastLpID = "";
            int iClassID, lastClassID = -999;
            int iStarting;
            float iPeriod, lastPeriod = -999;
            string room;
            int dayNo;
            LessonPlan lp;
            int daysInTimeTable = MessageBoard.CurrentTeacher.DaysInTimeTable;
            int timeTableStartingDay =  (int)MessageBoard.CurrentTeacher.TimetableStartingDay;

            dayNo = TimeTable.DayInCycle(forDate);

            sbSQL = new StringBuilder(200);
            sbSQL.Append("select ");
            if (allowBackdatedLessonPlans)
            {
                sbSQL.Append("coalesce(t.ClassID,-99),");
            }
            else
            {
                sbSQL.Append("t.ClassID,");
            }

            sbSQL.Append("coalesce(lp.ID,''), t.Starting, t.RoomName, t.PeriodNo");

            sbSQL.AppendFormat(" from (select DayNo,PeriodNo,ClassID,StartTime as Starting, RoomName from tblTimeTable where DayNo = {0}) t", dayNo);
            if (allowBackdatedLessonPlans)
            {
                sbSQL.AppendFormat(" left");
            }

            // A plan belongs to a slot when class, date and start time all match. The where clause
            // drops deleted plans and slots whose ClassID is null or not above 0.
            sbSQL.AppendFormat(" join tblLessonPlan lp on t.ClassID = lp.ClassID and lp.ForDate = '{0}' and lp.StartTime=t.Starting", forDate.formatAnsiDate());
            sbSQL.Append(" where coalesce(lp.IsDeleted,0) = 0 and t.ClassID > 0");
            sbSQL.Append(" order by t.Starting");

            statement = MessageBoard.DataManager.CreateStatement(sbSQL.ToString());
            if (statement != null)
            {
                statement.Open();

                while (statement.ReadRow())
                {
                    iClassID = statement.ColumnInt(0);
                    lpID = statement.ColumnString(1);
                    iStarting = statement.ColumnInt(2);
                    room = statement.ColumnString(3);
                    iPeriod = statement.ColumnFloat(4);

                    // -99 is the value the coalesce above gives for a null class. It resets
                    // lastClassID, so the next row starts a new plan.
                    if (iClassID == -99)
                    {
                        lastClassID = -999;

                    }
                    else if (iClassID != lastClassID || iPeriod != lastPeriod || (lpID != lastLpID && !lpID.IsEmpty()))
                    {
                        // A row starts a new plan when its class changes, when its period is not
                        // the one right after the previous row's, or when it carries a different
                        // non-empty plan ID. For example, class 5 in periods 3 and 4 with the same
                        // or no plan ID gives one plan, while class 5 in periods 3 and 5 gives
                        // two.
                        lp = new LessonPlan();
                        if (lpID.IsSomething())
                        {
                            lp.LoadData(lpID);
                        }
                        else
                        {
                            // A slot without a plan gets a new plan with the slot's class and
                            // start time. It is snapshotted again so it stays clean until edited.
                            lp.LoadNew(forDate);
                            lp.ClassID = iClassID;
                            lp.StartTime = iStarting;
                            lp.SaveState();
                        }

                        // Room comes from the timetable row, not from tblLessonPlan.
                        lp.Room = room;

                        items.Add(lp);

                        lastClassID = iClassID;

                    }
                    // These are updated on every row, including rows merged into the previous
                    // plan, so a run of consecutive periods keeps merging.
                    lastPeriod = iPeriod + 1;
                    lastLpID = lpID;
                }
                statement.Close();



            }
            return items;

        }



        /// <summary>
        /// Lists classes with no lesson plan for forDate, one item per class, ordered by class
        /// name. Each non-deleted class is joined with the classes timetabled on that cycle day or
        /// already planned for the date, then with their plans on the date and their timetable
        /// start times. Rows where a plan matched are dropped.
        /// </summary>
        public static List<ListItem> listOfOutstandingLessonPlans(DateTime forDate)
        {
            IDataManager manager = MessageBoard.DataManager;
            IDataStatement statement;
            StringBuilder sbSQL;

            List<ListItem> items = new List<ListItem>(8);

            int iClassID, lastClassID = -999;
            int iStarting;

            string s;
            int dayNo;
            ListItem item;
            int daysInTimeTable = MessageBoard.CurrentTeacher.DaysInTimeTable;
            int timeTableStartingDay = (int)MessageBoard.CurrentTeacher.TimetableStartingDay;
            int iPeriodNo;

            dayNo = TimeTable.DayInCycle(forDate);
            sbSQL = new StringBuilder(200);
            sbSQL.Append("select c.ID, c.ClassName, x.Starting, lp.ID");
            sbSQL.Append(" from tblClass c");
            sbSQL.AppendFormat(" left join (select distinct ClassID from tblTimeTable where DayNo = {0} and coalesce(ClassID,0) > 0", dayNo);
            sbSQL.AppendFormat(" union select distinct ClassID from tblLessonPlan where ForDate = '{0}') t on t.ClassID = c.ID", forDate.formatAnsiDate());
            sbSQL.AppendFormat(" left join tblLessonPlan lp on t.ClassID = lp.ClassID and lp.ForDate = '{0}'", forDate.formatAnsiDate());
            sbSQL.AppendFormat(" left join (select DayNo,ClassID,StartTime as Starting from tblTimeTable) x on x.DayNo = {0} and x.ClassID = t.ClassID", dayNo);
            sbSQL.Append(" where coalesce(lp.IsDeleted,0) = 0 and coalesce(c.IsDeleted,0) = 0");
            sbSQL.Append(" and lp.ID is null");
            sbSQL.Append(" order by c.Classname");



            statement = MessageBoard.DataManager.CreateStatement(sbSQL.ToString());
            if (statement != null)
            {
                statement.Open();

                while (statement.ReadRow())
                {
                    iClassID = statement.ColumnInt(0);
                    s = statement.ColumnString(1);
                    iStarting = statement.ColumnInt(2);

                    // A class timetabled more than once that day yields several adjacent rows, and
                    // only the first is kept. Its start time becomes the Value and appears
                    // formatted in brackets after the class name.
                    if (iClassID != lastClassID)
                    {
                        item = new ListItem();
                        item.ID = iClassID;
                        item.Text = string.Format("{0} ({1})", s, iStarting.formatTime(true));
                        item.Value = iStarting;

                        items.Add(item);

                        lastClassID = iClassID;

                    }

                }
                statement.Close();



            }
            return items;
        }


        #endregion
    }
}
