/*
 * Data-contract models for task schedules and their change history. TaskSchedule combines a
 * schedule with its task and project, its recurrence settings, its run window and time zone, and
 * it derives a once-or-repeating RunType from the recurrence type. ScheduleLog holds one logged
 * message for a schedule. TaskScheduleLog groups a schedule's header, its last edits and the
 * task's last edits with a list of ScheduleLog entries.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
namespace CommandCenter.API.Definition
{
    [DataContract]
    public class TaskSchedule
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }

        [DataMember]
        public Guid TaskId { get; set; }

        [DataMember, DataTableSearchable]
        public string TaskName { get; set; }

        [DataMember]
        public string TaskClassName { get; set; }

        /// <summary>
        /// Stored as set, unlike Task.TaskType, which is derived from the class name.
        /// </summary>
        [DataMember]
        public TaskTypes TaskType { get; set; }

        [DataMember]
        public Guid ScheduleId { get; set; }


        [DataMember, DataTableSearchable]
        public string ScheduleName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool Synchronizable { get; set; }

        [DataMember]
        public bool Editable { get; set; }

        [DataMember]
        public RecurrenceType RecurrenceType { get; set; }

        /// <summary>
        /// Read-only and derived: RecurrenceType.OneTime gives RunType.Once, and every other
        /// recurrence type gives RunType.Every.
        /// </summary>
        [DataMember]
        public RunType RunType { get { return this.RecurrenceType == RecurrenceType.OneTime ? RunType.Once : RunType.Every; } }

        [DataMember]
        public DateTime? LastRunDateTime { get; set; }

        [DataMember]
        public DateTime? NextRunDateTime { get; set; }

        /// <summary>
        /// The start is required, while EndDateTime is nullable, so a schedule can stay open-ended.
        /// </summary>
        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Numeric time zone key; ScheduleTimeZone holds the matching name as text.
        /// </summary>
        [DataMember]
        public int ScheduleTimeZoneId { get; set; }

        [DataMember]
        public string ScheduleTimeZone { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public int RecurDaysInterval { get; set; }

        /// <summary>
        /// Selected days, months and month days are each kept as a single string, not as a
        /// collection.
        /// </summary>
        [DataMember]
        public string SelectedRecurDays { get; set; }

        [DataMember]
        public string SelectedRecurMonths { get; set; }

        [DataMember]
        public string SelectedRecurMonthDays { get; set; }
    }

    /// <summary>
    /// A single message written about a schedule, keyed by ScheduleId, with who sent it and the
    /// user involved.
    /// </summary>
    public class ScheduleLog
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public Guid ScheduleId { get; set; }

        /// <summary>
        /// Nullable UTC timestamp of when the entry was written.
        /// </summary>
        [DataMember]
        public DateTime? WrittenOnUTC { get; set; }

        [DataMember]
        public string Sender { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }

    /// <summary>
    /// A schedule's edit summary with its log entries. ScheduleLogs holds ScheduleLog items for
    /// this ScheduleId.
    /// </summary>
    [DataContract]
    public class TaskScheduleLog
    {
        [DataMember]
        public Guid ScheduleId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ProjectId { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public int ModifiedBy { get; set; }

        [DataMember]
        public DateTime? ModifiedDate { get; set; }

        [DataMember]
        public string TaskTitle { get; set; }

        [DataMember]
        public string TaskModifiedBy { get; set; }

        [DataMember]
        public DateTime? TaskModifiedDate { get; set; }

        [DataMember]
        public IEnumerable<ScheduleLog> ScheduleLogs { get; set; }
    }
}
