/*
 * Collects the enumerations and integer constant sets shared across the application. Most are
 * plain enums numbered from zero. ActivityType and DiaryTab are static classes of int constants.
 * DataItem, LoginMode, SyncFlags and SetWindowPosFlags assign explicit values. Names such as
 * Class, Due and Student repeat in separate enums without colliding, because each enum scopes its
 * own members.
 */
using System;

namespace Lanvoza.Core
{
    public enum AboutMePanel
    {
        School, Personal, Medical, Parents
    }
    /// <summary>
    /// These are const ints, not enum members, so they serve as switch labels and indices with no
    /// cast. Contracts sits at 5 here, so Info, Help and Settings are one higher than the same
    /// names in TabBarItem.
    /// </summary>
    public static class ActivityType
    {
        public const int
            Home = 0,
            Diary = 1,
            Students = 2,
            Timetable = 3,
            Messages = 4,
            Contracts = 5,
            Info = 6,
            Help = 7,
            Settings = 8;
    }
    public enum AssignmentsSection
    {
        Class, Due, Student
    }
    public enum CalendarFeature
    {
        Day, Week, List
    }
    public enum ConfirmationMode
    {
        NA, Delete, ReplaceData, UploadDatabase, DeleteDatabase
    }
    public enum ContentType
    {
        None, Text, Image
    }
    public enum ContractSection
    {
        Unsigned, Signed
    }
    public enum ContractSignedBy
    {
        None, Student, Parent, Both
    }
    public enum ContractType
    {
        Unread, Read
    }
    /// <summary>
    /// Each series starts at an explicit base, and the members after it count up by one. For
    /// example, Guardian = 100 gives Guardian_Title = 101 through Guardian_ConfirmPIN = 107, and
    /// Appointment = 600 gives Appointment_ForStudents = 608. A member added to a series shifts no
    /// other series as long as it stays below the next base.
    /// </summary>
    public enum DataItem
    {
        None = 0,
        // 100 series - Guardian data...
        Guardian = 100,
        Guardian_Title,
        Guardian_FirstName,
        Guardian_LastName,
        Guardian_EmailAddress,
        Guardian_PhoneNumber,
        Guardian_PIN,
        Guardian_ConfirmPIN,
        // 200 series - Person data...
        Person = 200,
        Person_PreferredName,
        Person_Birthday,
        Person_EmailAddress,
        // 300 series - Notebook data...
        Notebook = 300,
        Notebook_Title,
        Notebook_Body,
        // 400 series - Message from parent data...
        Note = 400,
        Note_Recipient,
        Note_Title,
        Note_Body,
        // 500 series - Task data...
        Task = 500,
        Task_Subject,
        Task_Due,
        Task_Task,
        Task_FullDescription,
        Task_ForStudents,
        // 600 series - Appointment data...
        Appointment = 600,
        Appointment_IsAllDay,
        Appointment_ForDate,
        Appointment_ForTime,
        Appointment_Duration,
        Appointment_Title,
        Appointment_Body,
        Appointment_CalendarType,
        Appointment_ForStudents,
        // 700 series - CalendarType date...
        CalendarType = 700,
        CalendarType_Description,
        CalendarType_Color,
        // 800 series - Password data...
        Password = 800,
        Password_OldPassword,
        Password_NewPassword,
        Password_Confirm,
        // Lesson plan data...
        LessonPlan = 850,
        LessonPlan_ClassID,
        LessonPlan_Plan,
        LessonPlan_HomeworkTitle,
        LessonPlan_HomeworkBody,
        // 900 series - Student note data...
        StudentNote = 900,
        StudentNote_ForDate,
        StudentNote_Note,
    }
    public static class DiaryTab
    {
        public const int
            Calendar = 0,
            Homework = 1,
            Assignments = 2,
            LessonPlan = 3;
    }
    public enum EditAction
    {
        Cancelled, Saved
    }
    public enum ExportCommentsMode
    {
        None, PastBuffer, eMail
    }
    public enum HomeworkSection
    {
        Class, Due, Student
    }
    public enum InfoContent
    {
        None, Link, Document
    }
    public enum KeyType
    {
        None, Int, String, Password
    }
    public enum LoginMode
    {
        /// <summary>
        /// None is -1, so Failed takes 0 and is the default value of an unset LoginMode. The rest
        /// follow as Local 1, Online 2, OnlineParent 3 and WrongUserType 4.
        /// </summary>
        None = -1, Failed, Local, Online, OnlineParent, WrongUserType
    }
    public enum MessageGroupType
    {
        Unread, Other
    }
    public enum MessagesBadge
    {
        All, FromSchool, FromParents
    }
    public enum MessagesSection
    {
        FromSchool, FromParents, ToOthers
    }
    public enum MultiSelect
    {
        False, True
    }
    public enum PopupSelectionMode
    {
        Index, Value
    }
    public enum RollStatus
    {
        None, Present, Absent
    }
    // Target flags for the User32.dll function "SetWindowPos"
    // http://pinvoke.net/default.aspx/user32/SetWindowPos.html...
    [Flags]
    public enum SetWindowPosFlags : uint
    {
        /// <summary>
        /// These values are OR'ed into one argument. SWP_DRAWFRAME and SWP_FRAMECHANGED share
        /// 0x0020, as do SWP_NOOWNERZORDER and SWP_NOREPOSITION at 0x0200, so a value set with one
        /// name of a pair also tests true for the other.
        /// </summary>
        SWP_ASYNCWINDOWPOS = 0x4000,
        SWP_DEFERERASE = 0x2000,
        SWP_DRAWFRAME = 0x0020,
        SWP_FRAMECHANGED = 0x0020,
        SWP_HIDEWINDOW = 0x0080,
        SWP_NOACTIVATE = 0x0010,
        SWP_NOCOPYBITS = 0x0100,
        SWP_NOMOVE = 0x0002,
        SWP_NOOWNERZORDER = 0x0200,
        SWP_NOREDRAW = 0x0008,
        SWP_NOREPOSITION = 0x0200,
        SWP_NOSENDCHANGING = 0x0400,
        SWP_NOSIZE = 0x0001,
        SWP_NOZORDER = 0x0004,
        SWP_SHOWWINDOW = 0x0040,
    }
    public enum StudentsSection
    {
        Classes, RollMarking, Behaviour
    }
    /// <summary>
    /// Each area has its own bit, so areas combine with OR; for example, Calendar | Homework is
    /// 0x1800. All = -1 sets every bit, so it also contains WrongUserType and Failed.
    /// </summary>
    [Flags]
    public enum SyncFlags
    {
        None = 0,
        Home = 0x00000001,
        Timetable = 0x00000004,
        Messages = 0x00000008,
        Contracts = 0x00000010,
        Info = 0x00000020,
        Help = 0x00000040,
        Settings = 0x00000080,
        Students = 0x00000100,
        HomeImage = 0x00000200,
        Notes = 0x00000400,
        Calendar = 0x00000800,
        Homework = 0x00001000,
        Assignments = 0x00002000,
        Journal = 0x00004000,
        LessonPlan = 0x00008000,
        RollMarking = 0x00010000,
        Behaviour = 0x00020000,
        HomeLogo = 0x00040000,
        MiniLogo = 0x00080000,
        Tabs = 0x00100000,
        Inspiration = 0x00200000,
        Guardians = 0x00400000,
        Doodle = 0x00800000,
        Main = 0x01000000,
        PermissionSlip = 0x02000000,
        // Levels...
        WrongUserType = 0x20000000,
        Failed = 0x40000000,
        All = -1,
    }
    public enum SyncState
    {
        New, OK, Required, NA
    }
    public enum TabBarItem
    {
        /// <summary>
        /// Count equals 8, the number of members before it, so it can size arrays indexed by
        /// TabBarItem. It must stay last for that to hold.
        /// </summary>
        Home, Diary, Students, Timetable, Messages, Info, Help, Settings, Count
    }
    /// <summary>
    /// Shares its name with System.Threading.Tasks.TaskStatus; inside Lanvoza.Core this type wins,
    /// and elsewhere a using of both namespaces makes the name ambiguous.
    /// </summary>
    public enum TaskStatus
    {
        None, Started, Completed, UndoCompleted
    }
    public enum TaskType
    {
        None, Homework, Assignment
    }
    public enum UserType
    {
        None, Student, Teacher, Guardian, Admin
    }
    public enum WebType
    {
        None, Info, Help
    }
    public enum WorkloadLevel
    {
        None, Light, Medium, Heavy
    }
}
