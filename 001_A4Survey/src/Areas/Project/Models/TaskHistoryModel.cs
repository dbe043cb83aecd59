/*
 * Holds a task's id and title, its project id and the id of a referenced task.
 */
using System;

namespace A4Survey.Areas.Project.Models
{
    public class TaskHistoryModel
    {
        public TaskHistoryModel()
        {
        }

        public Guid Id { get; set; }

        public string Title { get; set; }

        public int ProjectId { get; set; }

        public Guid ReferenceTaskId { get; set; }
    }
}
