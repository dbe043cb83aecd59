/*
 * A schedule for one task, with its name, enabled flag, recurrence type id, UTC start and end
 * bounds and links to its task, recurrence type and recurrence details. The day, week and month
 * details are single references that stay null until assigned, while month days form a collection
 * that the constructor starts as an empty HashSet.
 */
namespace Torrira.WebScheduler.Library.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Schedule
    {
        public Schedule()
        {
            this.RecurTypeMonthDays = new HashSet<RecurTypeMonthDay>();
        }
    
        public System.Guid scheduleId { get; set; }
        public System.Guid taskId { get; set; }
        public string name { get; set; }
        public bool isEnabled { get; set; }
        public int recurTypeId { get; set; }
        public System.DateTime startDateTimeUTC { get; set; }
        public System.DateTime endDateTimeUTC { get; set; }
        /// <summary>
        /// Both run times are nullable, so a schedule may have no recorded or planned run.
        /// </summary>
        public Nullable<System.DateTime> lastRunAtUTC { get; set; }
        public Nullable<System.DateTime> nextRunAtUTC { get; set; }
        public string description { get; set; }
        public Nullable<int> modifiedBy { get; set; }
        public Nullable<System.DateTime> modified { get; set; }
        public Nullable<int> scheduleTimeZoneId { get; set; }
    
        public virtual RecurType RecurType { get; set; }
        public virtual RecurTypeDay RecurTypeDay { get; set; }
        public virtual RecurTypeMonth RecurTypeMonth { get; set; }
        public virtual ICollection<RecurTypeMonthDay> RecurTypeMonthDays { get; set; }
        public virtual RecurTypeWeek RecurTypeWeek { get; set; }
        public virtual Task Task { get; set; }
    }
}
