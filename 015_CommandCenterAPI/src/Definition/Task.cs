/*
 * Data-contract views of scheduled data-transfer tasks and of their execution log entries. Task
 * joins the project, owner, adaptor, schedule summary and import or extract configuration, and it
 * derives its import/export kind from the task class name. Properties marked DataTableSearchable
 * are the ones flagged for table text search. TaskLog records one run with its progress, result
 * and status, and links back to the originating task through ReferenceTaskId.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Definition.Importation;
using CommandCenter.API.Enums;
using System;
using System.Runtime.Serialization;
using CommandCenter.API.Definition.Extraction;
namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Task
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember, DataTableSearchable]
        public string Title { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember, DataTableSearchable]
        public string UserName { get; set; }

        [DataMember]
        public string TaskClassName { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public DateTime? LastRunDate { get; set; }

        [DataMember]
        public string AdaptorName { get; set; }

        [DataMember]
        public DtsTypes DtsType { get; set; }

        [DataMember, DataTableSearchable]
        public string SourceFileName { get; set; }

        [DataMember]
        public TaskTypes TaskType
        {
            // Derived on every read and never stored. A name containing "dtsremoteimporttask" in
            // any letter case gives Import, for example "X.DtsRemoteImportTask" gives Import. Any
            // other non-empty name gives Export, and a null or empty name gives Both.
            get
            {
                if (!string.IsNullOrEmpty(TaskClassName))
                {
                    return TaskClassName.ToLower().Contains("dtsremoteimporttask") ? TaskTypes.Import : TaskTypes.Export;
                }
                return TaskTypes.Both;
            }
        }

        [DataMember]
        public int ScheduleCount { get; set; }

        [DataMember]
        public string ScheduleNextRun { get; set; }

        [DataMember]
        public string ScheduleTitle { get; set; }

        [DataMember]
        public ImportTaskConfiguration ImportTaskConfiguration { get; set; }

        [DataMember]
        public ExtractTaskConfiguration ExtractTaskConfiguration { get; set; }

        [DataMember]
        public TaskStatusEnum TaskStatus { get; set; }

        /// <summary>
        /// Nullable, so a task with no recorded progress carries null rather than 0.
        /// </summary>
        [DataMember]
        public int? ExecutionProgress { get; set; }
        [DataMember]
        public string TaskResultMessage { get; set; }
    }

    /// <summary>
    /// One execution record of a task. ReferenceTaskId points back to the Task.Id that was run.
    /// </summary>
    [DataContract]
    public class TaskLog
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember, DataTableSearchable]
        public string Title { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string Progress { get; set; }

        [DataMember]
        public DateTime? TerminatedOn { get; set; }

        [DataMember]
        public string Result { get; set; }

        /// <summary>
        /// Uses TaskLogTypes, a separate enum from the TaskTypes used on Task.
        /// </summary>
        [DataMember]
        public TaskLogTypes TaskType { get; set; }

        [DataMember]
        public Guid ReferenceTaskId { get; set; }

        [DataMember]
        public TaskStatusEnum Status { get; set; }
    }
}
