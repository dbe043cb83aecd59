using System;
using Evsano.API.Enums;

namespace Evsano.API.DTO.Tasks
{
    /// <summary>
    /// One run of a task as the task history grid lists it. Status is stored as the name of a
    /// <see cref="TaskStatus"/> member; StatusEnum reads it back (NotScheduled when it names none).
    /// </summary>
    public class TaskHistoryDTO
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public int? CaseCount { get; set; }
        public string Status { get; set; }
        public DateTime? ExecutionTime { get; set; }
        public string Message { get; set; }

        public TaskStatus StatusEnum
        {
            get
            {
                TaskStatus status;
                return Enum.TryParse(Status, out status) ? status : TaskStatus.NotScheduled;
            }
        }
    }
}
