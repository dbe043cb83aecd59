/*
 * Daily recurrence detail for one schedule, keyed by scheduleId, holding the interval in days.
 */
using System;

namespace Torrira.WebScheduler.Library.Models
{
    public class RecurTypeDay
    {
        public System.Guid scheduleId { get; set; }
        public short daysInterval { get; set; }
    
        public virtual Schedule Schedule { get; set; }
    }
}
