/*
 * A recurrence type with its id and description, linked to the schedules that use it; the
 * constructor starts Schedules as an empty HashSet.
 */
namespace Torrira.WebScheduler.Library.Models
{
    using System.Collections.Generic;
    
    public class RecurType
    {
        public RecurType()
        {
            this.Schedules = new HashSet<Schedule>();
        }
    
        public int recurTypeId { get; set; }
        public string description { get; set; }
    
        public virtual ICollection<Schedule> Schedules { get; set; }
    }
}
