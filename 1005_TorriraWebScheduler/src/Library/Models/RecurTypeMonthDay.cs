/*
 * One day-of-month entry for a schedule; a schedule holds several through RecurTypeMonthDays.
 */
using System;

namespace Torrira.WebScheduler.Library.Models
{
    public class RecurTypeMonthDay
    {
        public System.Guid scheduleId { get; set; }
        public int day { get; set; }
    
        public virtual Schedule Schedule { get; set; }
    }
}
