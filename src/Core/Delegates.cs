/*
 * Declares the callback signatures the application uses for its events. Most take no arguments and
 * only signal that something changed. Others pass a clicked position as section and row, or as day
 * and row indices, or pass the changed object, its key or its new state. The Assignment, Homework,
 * LessonPlan, TaskType and TaskStatus types they use come from the same namespace.
 */
using System;

namespace Lanvoza.Core
{
    public delegate void AppointmentChangedDelegate();
    public delegate void AppointmentClickDelegate( string key,int dayIndex,int rowIndex );
    public delegate void AppointmentDeletedDelegate();
    public delegate void AppointmentUpdatedDelegate( bool isNew );
    public delegate void AssignmentChangedDelegate( Assignment assignment );
    public delegate void BadgeCountChangedDelegate( TaskType task );
    /// <summary>
    /// newTab is a plain int, so the int constants in ActivityType and DiaryTab can be passed with
    /// no cast.
    /// </summary>
    public delegate void ChangeTabDelegate( int newTab );
    public delegate void DateChangedDelegate();
    public delegate void DateClickDelegate( DateTime newDate );
    public delegate void HeaderClickDelegate( int section );
    public delegate void HomeworkChangedDelegate( Homework homework );
    public delegate void ItemClickDelegate( int section,int row );
    public delegate void LessonPlanChangedDelegate( LessonPlan plan );
    public delegate void LessonPlanDeletedDelegate();
    public delegate void LessonPlanUpdatedDelegate( string planID );
    public delegate void LogOutDelegate();
    public delegate void TaskDeletedDelegate();
    /// <summary>
    /// TaskStatus here is Lanvoza.Core.TaskStatus, because types of the enclosing namespace take
    /// precedence over any imported by a using directive.
    /// </summary>
    public delegate void TaskStatusChangedDelegate( TaskStatus status );
    public delegate void TaskUpdatedDelegate( string ID,bool isNew );
}
