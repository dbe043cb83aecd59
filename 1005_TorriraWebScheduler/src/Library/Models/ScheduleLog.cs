/*
 * A log row linked to a schedule by scheduleId, holding sender, message, an optional user name and
 * a nullable UTC write time.
 */
namespace Torrira.WebScheduler.Library.Models
{
    using System;

    public class ScheduleLog
    {
        public int Id { get; set; }
        public Guid scheduleId { get; set; }
        public DateTime? writtenOnUTC { get; set; }
        public string sender { get; set; }
        public string message { get; set; }
        public string userName { get; set; }
    }
}
