using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// One period of the teacher's timetable cycle (tblTimeTable): on cycle day DayNo, at
    /// StartTime (HHMM), the class ClassID.
    /// </summary>
    public class TimeTable : App4ImportObject
    {
        #region Properties

        public int ID { get; set; }
        public int DayNo { get; set; }
        public float PeriodNo { get; set; }
        public int StartTime { get; set; }
        public string RoomName { get; set; }
        public string Subject { get; set; }
        public string TeacherName { get; set; }
        public int ClassID { get; set; }

        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.Timetable | SyncFlags.LessonPlan; }
        }

        #endregion

        #region Sync

        public override void Import(JObject row)
        {
            string action = sanitizeString(row, "ACTION");
            ID = sanitizeInt(row, "ID");
            if (action == "D")
            {
                dataManager.DeleteRecord(ID, "tblTimeTable");
                return;
            }
            DayNo = sanitizeInt(row, "DayNo");
            PeriodNo = Utils.ToFloat(sanitizeString(row, "PeriodNo"));
            StartTime = sanitizeInt(row, "StartTime");
            RoomName = sanitizeString(row, "RoomName");
            Subject = sanitizeString(row, "Subject");
            TeacherName = sanitizeString(row, "TeacherName");
            ClassID = sanitizeInt(row, "ClassID");

            StringBuilder sql = new StringBuilder(150);
            sql.Append("insert or replace into tblTimeTable (ID,DayNo,PeriodNo,StartTime,RoomName,Subject,TeacherName,ClassID)");
            sql.Append(" values (?,?,?,?,?,?,?,?)");
            IDataStatement statement = dataManager.CreateStatement(sql.ToString());
            statement.AddParameterWithInt(ID);
            statement.AddParameterWithInt(DayNo);
            statement.AddParameterWithFloat(PeriodNo);
            statement.AddParameterWithInt(StartTime);
            statement.AddParameterWithString(RoomName);
            statement.AddParameterWithString(Subject);
            statement.AddParameterWithString(TeacherName);
            statement.AddParameterWithInt(ClassID);
            statement.ExecuteNonQuery();
            statement.Close();
        }

        #endregion

        #region Cycle

        /// <summary>
        /// The timetable day (1..DaysInTimeTable) that falls on forDate, or 0 when it is no school
        /// day: a weekend, outside every term, or no cycle set for the teacher. School days
        /// (Monday to Friday) are counted from the start of forDate's term; the term's first
        /// school day is the cycle day its weekday has in a cycle whose day 1 is the teacher's
        /// TimetableStartingDay (Monday when that is not a weekday).
        /// </summary>
        public static int DayInCycle(DateTime forDate)
        {
            Staff teacher = MessageBoard.CurrentTeacher;
            DateTime date = forDate.Date;
            if (teacher == null || teacher.DaysInTimeTable <= 0 || !IsSchoolDay(date))
                return 0;

            DateTime termStart = DateTime.MinValue;
            IDataStatement statement = MessageBoard.DataManager.CreateStatement(
                "select FromDate from tblTerms where FromDate <= ? and ToDate >= ? order by FromDate desc");
            if (statement != null)
            {
                statement.AddParameterWithDate(date);
                statement.AddParameterWithDate(date);
                statement.Open();
                if (statement.ReadRow())
                    termStart = statement.ColumnDate(0).Date;
                statement.Close();
            }
            if (termStart == DateTime.MinValue)
                return 0;

            while (!IsSchoolDay(termStart))
                termStart = termStart.AddDays(1);
            int firstDay = IsSchoolDay(teacher.TimetableStartingDay) ? (int)teacher.TimetableStartingDay : (int)DayOfWeek.Monday;
            int count = ((int)termStart.DayOfWeek - firstDay + 5) % 5;
            for (DateTime day = termStart; day < date; day = day.AddDays(1))
            {
                if (IsSchoolDay(day))
                    count++;
            }
            return count % teacher.DaysInTimeTable + 1;
        }

        private static bool IsSchoolDay(DateTime date)
        {
            return IsSchoolDay(date.DayOfWeek);
        }

        private static bool IsSchoolDay(DayOfWeek day)
        {
            return day != DayOfWeek.Saturday && day != DayOfWeek.Sunday;
        }

        #endregion
    }
}
