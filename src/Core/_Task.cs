/*
 * Represents a task with a creator, class, due date and chosen students, and derives display text
 * such as due, completed and author lines from them. Import is empty and ImpactedFlags is None, so
 * this class imports nothing and reports no sync flags, and SaveData is an empty virtual method
 * for derived classes to override. As in Appointment, the ClassID and CreatorID setters run
 * lookups, but they skip them while _isImporting is true. SaveState records the editable fields,
 * IsDirty compares against them, and IsComplete combines that with the validity checks.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    public class _Task : App4ImportObject
    {
        // ==================== Properties. ====================================
        public bool IsNew { get; set; }
        public bool IsDeleted { get; set; }

        public string ID { get; set; }
        public string Task { get; set; }
        public string FullDescription { get; set; }
        public string Resources { get; set; }
        public DateTime Due { get; set; }
        public DateTime Started { get; set; }
        public DateTime Completed { get; set; }
        public DateTime CreatedOn { get; set; }
        public SyncState InSync { get; set; }
        public string ForStudents { get; set; }

        public override SyncFlags ImpactedFlags
        {
            get { return SyncFlags.None; }
        }

        public override void Import(JObject row)
        {
        }


        // ======================================================================
        // More specific properties with additional side effects.
        //
        protected bool _isImporting;

        private int _creatorID;
        private string _creatorName;

        private int _classID;
        private string _subjectName;
        private User creatorUser;

        /// <summary>
        /// While _isImporting is true, only the ID is stored, and the subject name from earlier
        /// stays. Otherwise the class is loaded for its name, and 0 or less clears the name to
        /// null.
        /// </summary>
        public int ClassID
        {
            get { return _classID; }
            set
            {
                _classID = value;
                if (!_isImporting)
                {
                    if (_classID > 0)
                    {
                        Class cls = new Class();
                        cls.LoadData(_classID);
                        _subjectName = cls.ClassName;
                    }
                    else
                    {
                        _subjectName = null;
                    }
                }
            }
        }

        /// <summary>
        /// While importing, the creator user and name are left unchanged, and CanEdit reads that
        /// user.
        /// </summary>
        public int CreatorID
        {
            get { return _creatorID; }
            set
            {
                _creatorID = value;
                if (!_isImporting)
                {
                    creatorUser = new User();
                    creatorUser.LoadData(_creatorID);
                    // Students are shown as "Me", teachers and admins by their staff name, and
                    // other types as "???".
                    switch (creatorUser.UserType)
                    {
                        case UserType.Student:
                            _creatorName = Localized.Item("Me");
                            break;
                        case UserType.Teacher:
                        case UserType.Admin:
                            Staff staff = new Staff();
                            staff.LoadData(_creatorID);
                            _creatorName = staff.NameForStudent;
                            break;
                        default:
                            _creatorName = "???";
                            break;
                    }
                }
            }
        }

        public string CreatorName { get { return _creatorName; } }
        public string SubjectName { get { return _subjectName; } }
        /// <summary>
        /// DateTime.MinValue stands for not completed.
        /// </summary>
        public bool IsCompleted { get { return Completed != DateTime.MinValue; } }
        /// <summary>
        /// Uses the same one, all or some rule as Appointment.ClassList. One ID gives the student's
        /// name, a match with the class size gives the all-students text, and anything else gives X
        /// of Y.
        /// </summary>
        public string ClassList
        {
            get
            {
                string res = "";
                if (ClassID > 0)
                {
                    string sql = string.Format("select count(*) from tblStudentClasses where ClassID = {0}", ClassID);
                    int count = dataManager.ExecuteValue(sql);
                    string[] studentList = ForStudents.Split(new char[] { ',' });
                    int chosen = studentList.Length;
                    if (chosen == 1)
                    {
                        int stuId = studentList[0].ToInt();
                        Student stu = new Student();
                        stu.LoadData(stuId);
                        res = stu.FullAndPreferredName;
                    }
                    else if (chosen == count)
                    {
                        res = string.Format(Localized.Item("SubjectAllStudents"), _subjectName);
                    }
                    else
                    {
                        res = string.Format(Localized.Item("SubjectXofYStudents"), _subjectName, chosen, count);
                    }
                }
                return res;
            }
        }


        public string CompletedText
        {
            get
            {
                return string.Format("{0}: {1}", Localized.Item("Completed"), Completed.formatDateTimeDue());
            }
        }

        /// <summary>
        /// An unset due date gives an empty string, and the NO_DUE_DATE value gives the no-due-date
        /// text. Today and Tomorrow match only an exact midnight value, so a due date with a time
        /// part falls through to the formatted date.
        /// </summary>
        public string DueText
        {
            get
            {
                string rsp = "";
                if (Due != DateTime.MinValue)
                {
                    if (Due == AppConstants.NO_DUE_DATE())
                    {
                        rsp = Localized.Item("NoDueDate");
                    }
                    else
                    {
                        string fmt = Localized.Item("DueOn");
                        if (Due == DateTime.Today)
                        {
                            rsp = string.Format(fmt, Localized.Item("Today"));
                        }
                        else if (Due == DateTime.Today.AddDays(1))
                        {
                            rsp = string.Format(fmt, Localized.Item("Tomorrow"));
                        }
                        else
                        {
                            rsp = string.Format(fmt, Due.formatDateDue());
                        }
                    }
                }
                return rsp;
            }
        }

        /// <summary>
        /// Joins the localized "created by" line and the "on" line with a newline.
        /// </summary>
        public string Author
        {
            get
            {
                string line1 = string.Format(Localized.Item("HomeworkVC.CreatedBy"), CreatorName);
                string line2 = string.Format(Localized.Item("HomeworkVC.On"), CreatedOn.formatDateTimeAt());
                return line1 + "\n" + line2;
            }

        }


        /// <summary>
        /// Requires creatorUser, which the CreatorID setter loads only when not importing. Only
        /// tasks created by a teacher and not yet completed can be edited.
        /// </summary>
        public bool CanEdit { get { return (creatorUser.UserType == UserType.Teacher && !IsCompleted); } }

        /// <summary>
        /// True only when the subject, due date, task text and students are valid and at least one
        /// of them has changed since SaveState.
        /// </summary>
        public bool IsComplete()
        {
            bool state = false;
            if ((IsValid(DataItem.Task_Subject))
                && (IsValid(DataItem.Task_Due))
                && (IsValid(DataItem.Task_Task))
                && (IsValid(DataItem.Task_ForStudents))
               )
            {
                state = IsDirty();
            }
            return state;
        }

        /// <summary>
        /// Compares only class, due date, task text, description and students. Changes to
        /// Resources, Started or Completed do not make the task dirty.
        /// </summary>
        public bool IsDirty()
        {
            bool state = true;
            if ((ClassID == zClassID)
                && (Due == zDue)
                && (Task == zTask)
                && (FullDescription == zFullDescription)
                && (ForStudents == zForStudents))
            {
                state = false;
            }
            return state;
        }

        /// <summary>
        /// Item kinds without a case count as valid. A subject must be a positive class ID.
        /// </summary>
        public bool IsValid(DataItem item)
        {
            bool isValid = true;
            switch (item)
            {
                case DataItem.Task_Subject:
                    isValid = this.ClassID > 0;
                    break;
                case DataItem.Task_Due:
                    isValid = this.Due.IsSomething();
                    break;
                case DataItem.Task_Task:
                    isValid = this.Task.IsSomething();
                    break;
                case DataItem.Task_ForStudents:
                    isValid = this.ForStudents.IsSomething();
                    break;
                default:
                    break;
            }
            return isValid;
        }


        // save state
        private string zTask;
        private string zFullDescription;
        private DateTime zDue;
        private int zClassID;
        private string zForStudents;

        /// <summary>
        /// Strings pass through dataManager.Clone, and value types are assigned directly.
        /// </summary>
        protected void SaveState()
        {
            this.zTask = dataManager.Clone(this.Task);
            this.zFullDescription = dataManager.Clone(this.FullDescription);
            this.zDue = Due;
            this.zClassID = ClassID;
            this.zForStudents = dataManager.Clone(this.ForStudents);
        }

        public virtual void SaveData()
        {
        }

        /// <summary>
        /// ClassID is restored through its setter, so the subject name is reloaded unless
        /// importing.
        /// </summary>
        public void Restore()
        {
            this.Task = dataManager.Clone(this.zTask);
            this.FullDescription = dataManager.Clone(this.zFullDescription);
            this.Due = this.zDue;
            ClassID = this.zClassID;
            this.ForStudents = dataManager.Clone(this.zForStudents);
        }
    }
}
