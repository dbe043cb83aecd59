/*
 * Monthly recurrence detail for one schedule, keyed by scheduleId, with one flag per calendar
 * month from January to December plus a separate runOnLastDay flag; nothing in the class checks
 * that at least one month flag is set.
 */
using System;

namespace Torrira.WebScheduler.Library.Models
{
    public class RecurTypeMonth
    {
        public System.Guid scheduleId { get; set; }
        public bool runOnLastDay { get; set; }
        public bool onJanuary { get; set; }
        public bool onFebruary { get; set; }
        public bool onMarch { get; set; }
        public bool onApril { get; set; }
        public bool onMay { get; set; }
        public bool onJune { get; set; }
        public bool onJuly { get; set; }
        public bool onAugust { get; set; }
        public bool onSeptember { get; set; }
        public bool onOctober { get; set; }
        public bool onNovember { get; set; }
        public bool onDecember { get; set; }
    
        public virtual Schedule Schedule { get; set; }
    }
}
