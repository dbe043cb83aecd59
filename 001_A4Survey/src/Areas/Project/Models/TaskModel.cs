/*
 * Serves as the view model for a task and converts to and from TaskDTO. A new task starts from a
 * DtsTypes value, and an existing one starts from a TaskDTO. Every constructor is or chains to the
 * parameterless one, so ReadOnly starts false and TaskStatus starts Pending. SourceFileLabel,
 * ScheduleType, DtsTypeLabel and TaskType are recomputed on each read and never sent to the DTO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Evsano.API;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;

namespace A4Survey.Areas.Project.Models
{
    public class TaskModel
    {

        /// <summary>
        /// Chains to the parameterless constructor first, so ReadOnly and Pending status are set
        /// before both configurations are built for the given type.
        /// </summary>
        public TaskModel(DtsTypes dtsType)
            : this()
        {
            DtsType = dtsType;
            // Both configurations are created for the same type. Nothing in this constructor
            // chooses between import and extract.
            ImportTaskConfiguration = new ImportTaskConfigurationModel(dtsType);
            ExtractTaskConfiguration = new ExtractTaskConfigurationModel(dtsType);

        }

        public TaskModel()
        {
            ReadOnly = false;
            TaskStatus = TaskStatusEnum.Pending;
        }

        /// <summary>
        /// Expects a non-null dto.
        /// </summary>
        public TaskModel(TaskDTO dto) : this()
        {
            Id = dto.Id;
            Title = dto.Title;
            ProjectId = dto.ProjectId;
            ProjectName = dto.ProjectName;
            UserId = dto.UserId;
            UserName = dto.UserName;
            TaskClassName = dto.TaskClassName;
            CreatedOn = dto.CreatedOn;
            // A null LastRunDate becomes default(DateTime), and Convert later sends that value
            // back instead of null.
            LastRunDate = dto.LastRunDate.GetValueOrDefault();
            AdaptorName = dto.AdaptorName;
            SourceFileName = dto.SourceFileName;
            DtsType = dto.DtsType;

            ScheduleCount = dto.ScheduleCount;
            ScheduleNextRun = dto.ScheduleNextRun;
            ScheduleTitle = dto.ScheduleTitle;

            // A missing configuration stays null rather than being replaced by an empty one, and
            // Convert maps null back to null.
            ImportTaskConfiguration = dto.ImportTaskConfiguration != null ? new ImportTaskConfigurationModel(dto.ImportTaskConfiguration) : null;
            ExtractTaskConfiguration = dto.ExtractTaskConfiguration != null ? new ExtractTaskConfigurationModel(dto.ExtractTaskConfiguration) : null;

            // Replaces the Pending default set by the chained constructor.
            TaskStatus = dto.TaskStatus;
            ExecutionProgress = dto.ExecutionProgress;
        }

        /// <summary>
        /// Not part of TaskDTO, so Convert drops it and any model built from a DTO has false.
        /// </summary>
        public bool ReadOnly { get; set; }

        public Guid Id { get; set; }

        /// <summary>
        /// DataAnnotations validation rejects a null or empty Title.
        /// </summary>
        [Required]
        public string Title { get; set; }

        public int ProjectId { get; set; }

        public string ProjectName { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public string TaskClassName { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime LastRunDate { get; set; }

        public string AdaptorName { get; set; }

        public string SourceFileName { get; set; }

        public DtsTypes DtsType { get; set; }

        /// <summary>
        /// Returns the text after the last backslash, so dir\a.sav gives a.sav. With no backslash,
        /// LastIndexOf gives -1, the start becomes 0 and the whole name is returned. A null or
        /// empty name gives an empty string.
        /// </summary>
        public string SourceFileLabel
        {
            get
            {
                if (!string.IsNullOrEmpty(SourceFileName))
                {
                    return SourceFileName.Substring(SourceFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                }
                else
                {
                    return "";
                }
            }
        }

        public int ScheduleCount { get; set; }

        public string ScheduleNextRun { get; set; }

        public string ScheduleTitle { get; set; }

        /// <summary>
        /// A zero or negative ScheduleCount yields the not-scheduled text, and any positive count
        /// yields the scheduled text.
        /// </summary>
        public string ScheduleType
        {
            get
            {
                if (ScheduleCount <= 0)
                {
                    return Resources.Types.ScheduleType_NotScheduled;
                }
                else
                {
                    return Resources.Types.ScheduleType_Scheduled;
                }
            }
        }


        public string DtsTypeLabel
        {
            get { return EnumHelper.GetEnumLabel(DtsType); }
        }

        /// <summary>
        /// The test ignores case: any class name containing dtsremoteimporttask counts as Import,
        /// and every other name counts as Export. TaskClassName must be non-null, or ToLower
        /// throws.
        /// </summary>
        public TaskTypesEnum TaskType
        {
            get { return TaskClassName.ToLower().Contains("dtsremoteimporttask") ? TaskTypesEnum.Import : TaskTypesEnum.Export; }
        }

        public ImportTaskConfigurationModel ImportTaskConfiguration { get; set; }

        public ExtractTaskConfigurationModel ExtractTaskConfiguration { get; set; }

        public TaskStatusEnum TaskStatus { get; set; }

        public int? ExecutionProgress { get; set; }



        /// <summary>
        /// Copies only the stored fields. Each configuration goes through its own Convert or stays
        /// null.
        /// </summary>
        public TaskDTO Convert()
        {
            return new TaskDTO()
            {
                Id = Id,
                Title = Title,
                ProjectId = ProjectId,
                ProjectName = ProjectName,
                UserId = UserId,
                UserName = UserName,
                TaskClassName = TaskClassName,
                CreatedOn = CreatedOn,
                LastRunDate = LastRunDate,
                AdaptorName = AdaptorName,
                SourceFileName = SourceFileName,
                DtsType = DtsType,

                ScheduleCount = ScheduleCount,
                ScheduleNextRun = ScheduleNextRun,
                ScheduleTitle = ScheduleTitle,
                ImportTaskConfiguration = ImportTaskConfiguration == null ? null : ImportTaskConfiguration.Convert(),
                ExtractTaskConfiguration = ExtractTaskConfiguration == null ? null : ExtractTaskConfiguration.Convert(),
                TaskStatus = TaskStatus,
                ExecutionProgress = ExecutionProgress
            };
        }

    }
}
