/*
 * Data contract for an import or export task. Stored members such as ids, titles, dates, status
 * and configurations are set by callers, while get-only members derive display values from them on
 * each read: the file name without its folder, schedule and status labels, the DtsType as number
 * and label, and whether the task is an import. LastRunDate alone has a backing field, which its
 * setter uses to turn empty dates into null.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using Evsano.Resources;

namespace Evsano.API.Projects.DTO
{

    [DataContract]
    public class TaskDTO
    {
        #region Members

        private DateTime? lastRunDate;

        #endregion
        
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string TaskClassName { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public DateTime? LastRunDate
        {
            get
            {
                return lastRunDate;
            }
            set
            {
                // Both null and DateTime.MinValue, the default of an unset DateTime, are stored as
                // null; any later value is kept as given.
                lastRunDate = value.HasValue && value.Value > DateTime.MinValue ? value : null;
            }
        }
        
        [DataMember]
        public string AdaptorName { get; set; }

        [DataMember]
        public string SourceFileName { get; set; }

        [DataMember]
        public TaskStatusEnum TaskStatus { get; set; } = TaskStatusEnum.Pending;
        
        [DataMember]
        public DtsTypes DtsType { get; set; }

        [DataMember]
        public int DtsTypeValue => (int) DtsType;

        [DataMember]
        public string SourceFileLabel
        {
            get
            {
                // Keeps the text after the last backslash: "dir\\in.csv" gives "in.csv"; with no
                // backslash LastIndexOf returns -1, so +1 makes the start 0 and the whole name
                // returns. A null or empty name gives an empty string.
                return string.IsNullOrEmpty(SourceFileName) ? "" :
                    SourceFileName.Substring(SourceFileName.LastIndexOf("\\", System.StringComparison.Ordinal) + 1);
            }
        }

        [DataMember]
        public int ScheduleCount { get; set; }

        [DataMember]
        public string ScheduleNextRun { get; set; }

        [DataMember]
        public string ScheduleTitle { get; set; }

        [DataMember]
        public string ScheduleType
        {
            get
            {
                // Zero and negative counts both read as not scheduled.
                if (ScheduleCount <= 0)
                    return Types.ScheduleType_NotScheduled;

                return Types.ScheduleType_Scheduled;
            }
        }

        [DataMember]
        public string DtsTypeDescription
        {
            get
            {
                return EnumHelper.GetEnumLabel(DtsType);
            }
        }

        [DataMember]
        public TaskTypesEnum TaskType
        {
            get
            {
                // Case-insensitive substring test: any class name containing dtsremoteimporttask
                // is an import and every other name an export; a null TaskClassName throws on
                // read.
                return TaskClassName.ToLower().Contains("dtsremoteimporttask") ? TaskTypesEnum.Import : TaskTypesEnum.Export;
            }
        }
        
        [DataMember]
        public ImportTaskConfigurationDTO ImportTaskConfiguration { get; set; }

        [DataMember]
        public ExtractTaskConfigurationDTO ExtractTaskConfiguration { get; set; }
        
        [DataMember]
        public int? ExecutionProgress { get; set; }

        [DataMember]
        public string StatusLabel
        {
            get
            {
                var label = Resources.TypeTranslator.Translate(TaskStatus);
                // Progress is appended only for a running task above 0: a translated label T with
                // progress 40 becomes "T...40%", while null or 0 leaves T alone.
                if(this.TaskStatus == TaskStatusEnum.Running)
                {
                    if (this.ExecutionProgress.HasValue)
                    {
                        if (this.ExecutionProgress.Value > 0)
                            label = label + "..." + this.ExecutionProgress + "%";
                    }
                }

                return label;
            }
        }
        
        [DataMember]
        public string Status
        {
            get
            {
                return TaskStatus.ToString();
            }
        }

        [DataMember]
        public string TaskResultMessage { get; set; }

        /// <summary>
        /// True only when both the configuration and its ImportationDataMap are non-null.
        /// </summary>
        [DataMember]
        public bool HasMappingFields => ImportTaskConfiguration != null && ImportTaskConfiguration.ImportationDataMap != null;
    }
}
