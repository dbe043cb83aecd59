/*
 * Holds one task log entry for display, copied field by field from a TaskLogDTO, where the DTO's
 * Type becomes TaskType.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4Survey.ValidationAttributes;
using Resources;


namespace A4Survey.Areas.Project.Models
{
    public class TaskLogModel
    {
        public TaskLogModel()
        {
            // A new entry starts with Guid.Empty as Id; the other values keep their defaults, with
            // TerminatedOn null.
            this.Id = Guid.Empty;
        }

        /// <summary>
        /// Every property comes from the DTO. TerminatedOn is nullable, so an entry without an end
        /// time carries null.
        /// </summary>
        public TaskLogModel(TaskLogDTO task)
        {
            this.Id = task.Id;
            this.TaskType = task.Type;
            this.Title = task.Title;
            this.ProjectName = task.ProjectName;
            this.UserName = task.UserName;
            this.CreatedOn = task.CreatedOn;
            this.Progress = task.Progress;
            this.TerminatedOn = task.TerminatedOn;
            this.Result = task.Result;
        }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
        public Guid Id { get; set; }

        public TaskLogTypesEnum TaskType { get; set; }

        public string Title { get; set; }

        public string ProjectName { get; set; }

        public string UserName { get; set; }

        public DateTime CreatedOn { get; set; }

        public string Progress { get; set; }

        public DateTime? TerminatedOn { get; set; }

        public string Result { get; set; }
    }
}
