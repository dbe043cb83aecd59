/*
 * Holds one stored task with its ids, title, class name and byte body, plus its related schedules;
 * the constructor starts Schedules as an empty HashSet so a new task can take schedules without a
 * null check.
 */
using System;
using System.Collections.Generic;

namespace Torrira.WebScheduler.Library.Models
{
    public class Task
    {
        public Task()
        {
            this.Schedules = new HashSet<Schedule>();
        }

        public System.Guid taskId { get; set; }
        public string machineId { get; set; }
        public string applicationId { get; set; }
        public string userId { get; set; }
        public string projectId { get; set; }
        public string taskTitle { get; set; }
        public string taskClassName { get; set; }
        public Nullable<System.DateTime> savedOn { get; set; }
        public byte[] taskBody { get; set; }
        public Nullable<bool> hidden { get; set; }

        public virtual ICollection<Schedule> Schedules { get; set; }
    }
}
