/*
 * Weekly recurrence detail for one schedule, keyed by scheduleId: a week interval stored as a
 * short and seven weekday flags from Monday through Sunday, which the class itself does not
 * validate.
 */
using System;

namespace Torrira.WebScheduler.Library.Models
{
    public class RecurTypeWeek
    {
        public System.Guid scheduleId { get; set; }
        public short weeksInterval { get; set; }
        public bool onMonday { get; set; }
        public bool onTuesday { get; set; }
        public bool onWednesday { get; set; }
        public bool onThursday { get; set; }
        public bool onFriday { get; set; }
        public bool onSaturday { get; set; }
        public bool onSunday { get; set; }
    
        public virtual Schedule Schedule { get; set; }
    }
}
