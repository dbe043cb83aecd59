/*
 * Turns stored task records into API Task objects, enriching them with details from the DTS
 * service helper and the directory server client. The list overload picks a query by task type.
 * For each record it loads the saved task, its latest run info and its schedule table, resolves
 * the project, then maps everything into one Task. The single-task overloads build one Task from a
 * TaskInfo plus an optional import DTO, remote import task or extraction DTO. They then copy the
 * task id and class name into that nested configuration. GetTaskStatus and
 * XmlDeserializeImportationTask are shared helpers for status mapping and import XML parsing.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using CommandCenter.API.Definition.Importation;
using CommandCenter.API.Enums;
using DirectoryServer;
using Torrira.DTS;
using Torrira.DTS.Adaptor;
using Evsano.API.Projects.DTO;
using Torrira.Task.BaseLib;
using Task = CommandCenter.API.Definition.Task;
using DtsTypes = CommandCenter.API.Enums.DtsTypes;

namespace CommandCenter.WebAPI.Converters
{
    public class TasksConverter
    {
        /// <summary>
        /// Returns a deferred LINQ query, so the service and directory lookups run only when the
        /// result is enumerated, and again on every later enumeration. Each record costs three
        /// service calls, plus a project lookup when projectId is null. For Import and Export the
        /// saved task is cast with an explicit cast, so a task of another class throws
        /// InvalidCastException during enumeration.
        /// </summary>
        public static IEnumerable<Task> Convert(int? projectId, IEnumerable<TaskInfo> taskInfos, TaskTypes type, DirectoryServerClient dsc, int timeZone)
        {
            // Fetch the project before because its fetching it for every task (performance is bad)
            IVxProject ivProject = null;
            // With no projectId, ivProject stays null and the ?? in each query falls back to
            // looking up every task's own ProjectId.
            if (projectId.HasValue)
            {
                // Convert.ToUInt32 throws OverflowException for a negative id.
                ivProject = dsc.GetProject(System.Convert.ToUInt32(projectId.Value));
            }

            if (type == TaskTypes.Import)
            {
                // Each Select stage copies the earlier values into a new anonymous object and adds
                // one lookup, so the final stage sees the record, saved task, run info, schedule
                // and project together. Schedule fields come from the last row: with 3 rows,
                // ScheduleCount is 3 and next run and name are read from row index 2; a null or
                // empty table gives 0 and empty strings. ProjectId is the project's ParentID,
                // which becomes 0 when no project was found. With no run info, the status is Idle;
                // otherwise GetTaskStatus may override it from Progress.
                return taskInfos.Select(t => new { t, task = (DTSRemoteImportTask)DtsServiceHelper.Instance.GetSavedTask(t.Id) })
                  .Select(a => new { a.t, a.task, taskInfo = DtsServiceHelper.Instance.GetTaskInfoByReferenceId(a.t.Id, timeZone) })
                  .Select(a => new { a.t, a.task, a.taskInfo, schedule = DtsServiceHelper.Instance.TaskScheduleInfo(a.t.Id.ToString(), timeZone.ToString()) })
                    .Select(a => new { a.t, a.task, a.taskInfo, a.schedule, project = ivProject ?? dsc.GetProject(System.Convert.ToUInt32(a.t.ProjectId)) })
                  .Select(a =>
                      new Task
                      {
                          Id = a.t.Id,
                          Title = a.t.Name,
                          ProjectName = a.project?.Name,
                          ProjectId = System.Convert.ToInt32(a.project?.ParentID),
                          CreatedOn = a.t.CreatedOn,
                          UserName = a.t.UserId,
                          AdaptorName = ((DTSRemoteTask)a.task).AdaptorName,
                          DtsType = ((DTSRemoteTask)a.task).AdaptorName.ToUpper().GetEnumValueFromDescription<DtsTypes>(),
                          SourceFileName = a.task.SourceFileName,
                          ScheduleCount = a.schedule != null ? a.schedule.Rows.Count : 0,
                          ScheduleNextRun = (a.schedule != null && a.schedule.Rows.Count > 0) ? a.schedule.Rows[a.schedule.Rows.Count - 1]["nextRunAtUTC"].ToString() : "",
                          ScheduleTitle = (a.schedule != null && a.schedule.Rows.Count > 0) ? a.schedule.Rows[a.schedule.Rows.Count - 1].Field<string>("name") : "",
                          ImportTaskConfiguration = XmlDeserializeImportationTask(a.t.TaskConfigXml),
                          TaskClassName = "DTSRemoteImportTask",
                          TaskStatus = a.taskInfo == null ? TaskStatusEnum.Idle : GetTaskStatus(a.taskInfo.Progress, (TaskStatusEnum)a.taskInfo.TaskStatus),
                          ExecutionProgress = a.taskInfo?.Progress,
                          LastRunDate = a.taskInfo?.CreatedOn,
                          TaskResultMessage = a.taskInfo?.TaskResultMessage
                      });
            }
            else if (type == TaskTypes.Export)
            {
                // Same pipeline as the import branch, but SourceFileName is taken from the export
                // configuration's OutputFileName, and no ImportTaskConfiguration is set.
                return taskInfos.Select(t => new { t, task = (DTSRemoteExportTask)DtsServiceHelper.Instance.GetSavedTask(t.Id) })
                  .Select(a => new { a.t, a.task, taskInfo = DtsServiceHelper.Instance.GetTaskInfoByReferenceId(a.t.Id, timeZone) })
                  .Select(a => new { a.t, a.task, a.taskInfo, schedule = DtsServiceHelper.Instance.TaskScheduleInfo(a.t.Id.ToString(), timeZone.ToString()) })
                    .Select(a => new { a.t, a.task, a.taskInfo, a.schedule, project = ivProject ?? dsc.GetProject(System.Convert.ToUInt32(a.t.ProjectId)) })
                  .Select(a =>
                      new Task
                      {
                          Id = a.t.Id,
                          Title = a.t.Name,
                          ProjectName = a.project?.Name,
                          ProjectId = System.Convert.ToInt32(a.project?.ParentID),
                          CreatedOn = a.t.CreatedOn,
                          UserName = a.t.UserId,
                          AdaptorName = ((DTSRemoteTask)a.task).AdaptorName,
                          DtsType = ((DTSRemoteTask)a.task).AdaptorName.ToUpper().GetEnumValueFromDescription<DtsTypes>(),
                          SourceFileName = ((DTSBaseExportTaskConfiguration)((DTSRemoteTask)a.task).Config).OutputFileName,
                          ScheduleCount = a.schedule != null ? a.schedule.Rows.Count : 0,
                          ScheduleNextRun = (a.schedule != null && a.schedule.Rows.Count > 0) ? a.schedule.Rows[a.schedule.Rows.Count - 1]["nextRunAtUTC"].ToString() : "",
                          ScheduleTitle = (a.schedule != null && a.schedule.Rows.Count > 0) ? a.schedule.Rows[a.schedule.Rows.Count - 1].Field<string>("name") : "",
                          TaskClassName = "DTSRemoteExportTask",
                          TaskStatus = a.taskInfo == null ? TaskStatusEnum.Idle : GetTaskStatus(a.taskInfo.Progress, (TaskStatusEnum)a.taskInfo.TaskStatus),
                          ExecutionProgress = a.taskInfo?.Progress,
                          LastRunDate = a.taskInfo?.CreatedOn,
                          TaskResultMessage = a.taskInfo?.TaskResultMessage
                      });
            }

            // Any other task type skips the casts, so adaptor, DTS type, source file and
            // configuration stay unset and TaskClassName is empty.
            return taskInfos.Select(t => new { t, task = DtsServiceHelper.Instance.GetSavedTask(t.Id) })
              .Select(a => new { a.t, a.task, taskInfo = DtsServiceHelper.Instance.GetTaskInfoByReferenceId(a.t.Id, timeZone) })
              .Select(a => new { a.t, a.task, a.taskInfo, schedule = DtsServiceHelper.Instance.TaskScheduleInfo(a.t.Id.ToString(), timeZone.ToString()) })
                    .Select(a => new { a.t, a.task, a.taskInfo, a.schedule, project = ivProject ?? dsc.GetProject(System.Convert.ToUInt32(a.t.ProjectId)) })
              .Select(a =>
                  new Task
                  {
                      Id = a.t.Id,
                      Title = a.t.Name,
                      ProjectName = a.project?.Name,
                      ProjectId = System.Convert.ToInt32(a.project?.ParentID),
                      CreatedOn = a.t.CreatedOn,
                      UserName = a.t.UserId,
                      ScheduleCount = a.schedule != null ? a.schedule.Rows.Count : 0,
                      ScheduleNextRun = (a.schedule != null && a.schedule.Rows.Count > 0) ? a.schedule.Rows[a.schedule.Rows.Count - 1]["nextRunAtUTC"].ToString() : "",
                      ScheduleTitle = (a.schedule != null && a.schedule.Rows.Count > 0) ? a.schedule.Rows[a.schedule.Rows.Count - 1].Field<string>("name") : "",
                      TaskClassName = "",
                      TaskStatus = a.taskInfo == null ? TaskStatusEnum.Idle : GetTaskStatus(a.taskInfo.Progress, (TaskStatusEnum)a.taskInfo.TaskStatus),
                      ExecutionProgress = a.taskInfo?.Progress,
                      LastRunDate = a.taskInfo?.CreatedOn,
                      TaskResultMessage = a.taskInfo?.TaskResultMessage
                  });
        }


        /// <summary>
        /// Returns null when the XML is null or whitespace, or when ReadObject yields null.
        /// Otherwise the DTO is converted into the API configuration type.
        /// </summary>
        private static ImportTaskConfiguration XmlDeserializeImportationTask(string configuration)
        {
            ImportTaskConfiguration importTaskConfiguration = null;

            if (!string.IsNullOrWhiteSpace(configuration))
            {
                // The string is encoded as UTF-8 bytes and written into a memory stream for the
                // serializer to read.
                using (var msPayload = new MemoryStream())
                {
                    var body = Encoding.UTF8.GetBytes(configuration);
                    msPayload.Write(body, 0, body.Length);
                    // Writing leaves the position at the end, so it must be reset or ReadObject
                    // would start reading past the data.
                    msPayload.Position = 0;
                    // The XML is read as ImportTaskConfigurationDTO, the data contract type the
                    // stored configuration is expected to match.
                    var reader = new DataContractSerializer(typeof(ImportTaskConfigurationDTO));
                    var deserializeDto = reader.ReadObject(msPayload);
                    if (deserializeDto != null)
                    {
                        importTaskConfiguration = ImportTaskConfigurationConverter.Convert((ImportTaskConfigurationDTO)deserializeDto);
                    }

                }
            }

            return importTaskConfiguration;
        }

        /// <summary>
        /// Progress values -99 and -100 take priority over the stored status. For example, progress
        /// -99 gives Aborted even if the stored status says otherwise, while progress 40 keeps the
        /// stored status.
        /// </summary>
        private static TaskStatusEnum GetTaskStatus(int status, TaskStatusEnum taskStatus) => status switch
        {
            -99 => TaskStatusEnum.Aborted,
            -100 => TaskStatusEnum.Cancelled,
            _ => taskStatus
        };

        /// <summary>
        /// Builds a lightweight Task with no schedule, status or configuration. Type 2 gives an
        /// empty class name, 0 gives DTSRemoteImportTask, and any other value, such as 1 or 7,
        /// gives DTSRemoteExportTask. ProjectId here is the task's own ProjectId, unlike the list
        /// overload, which uses the project's ParentID.
        /// </summary>
        public static Task Convert(TaskInfo taskInfo, int type, DirectoryServerClient dsc)
        {
            return new Task
            {
                Id = taskInfo.Id,
                Title = taskInfo.Name,
                ProjectName = dsc.GetProject(System.Convert.ToUInt32(taskInfo.ProjectId)).Name,
                ProjectId = System.Convert.ToInt32(taskInfo.ProjectId),
                CreatedOn = taskInfo.CreatedOn,
                UserName = taskInfo.UserId,
                TaskClassName = type == 2 ? "" : type == 0 ? "DTSRemoteImportTask" : "DTSRemoteExportTask"
            };
        }

        /// <summary>
        /// Maps an import task from its configuration DTO. The adaptor name is the enum description
        /// of the DTO's adaptor, and the DTO is converted into the nested ImportTaskConfiguration.
        /// </summary>
        public static Task Convert(TaskInfo taskInfo, ImportTaskConfigurationDTO importTaskConfigurationDto, int type, DirectoryServerClient dsc)
        {
            var task = new Task
            {
                Id = taskInfo.Id,
                Title = taskInfo.Name,
                ProjectName = dsc.GetProject(System.Convert.ToUInt32(taskInfo.ProjectId)).Name,
                ProjectId = System.Convert.ToInt32(taskInfo.ProjectId),
                CreatedOn = taskInfo.CreatedOn,
                AdaptorName = importTaskConfigurationDto.Adaptor.ToEnumDescritpion(),
                DtsType = importTaskConfigurationDto.Adaptor,
                SourceFileName = importTaskConfigurationDto.SourceFile,
                UserName = taskInfo.UserId,
                TaskClassName = type == 2 ? "" : type == 0 ? "DTSRemoteImportTask" : "DTSRemoteExportTask",
                ImportTaskConfiguration = ImportTaskConfigurationConverter.Convert(importTaskConfigurationDto)
            };

            // These assignments require the converter to have returned a non-null configuration.
            // They stamp it with the task id and the class name chosen from type.
            task.ImportTaskConfiguration.TaskId = task.Id;
            task.ImportTaskConfiguration.TaskName = task.TaskClassName;
            // DtsType is reset from the converted configuration's adaptor, so it reflects the
            // converter's output rather than the raw DTO value.
            task.DtsType = task.ImportTaskConfiguration.Adaptor;

            return task;
        }

        /// <summary>
        /// Maps a live remote import task. Its Config must be a DTSBaseImportTaskConfiguration, or
        /// the cast throws.
        /// </summary>
        public static Task Convert(TaskInfo taskInfo, DTSRemoteImportTask remoteImportTask, int type, DirectoryServerClient dsc)
        {
            // The task is cast to its DTSRemoteTask form to reach Config and AdaptorName.
            var config = (DTSBaseImportTaskConfiguration)((DTSRemoteTask)remoteImportTask).Config;

            var task = new Task
            {
                Id = taskInfo.Id,
                Title = taskInfo.Name,
                ProjectName = dsc.GetProject(System.Convert.ToUInt32(taskInfo.ProjectId)).Name,
                ProjectId = System.Convert.ToInt32(taskInfo.ProjectId),
                CreatedOn = taskInfo.CreatedOn,
                AdaptorName = ((DTSRemoteTask)remoteImportTask).AdaptorName,
                DtsType = ((DTSRemoteTask)remoteImportTask).AdaptorName.ToUpper().GetEnumValueFromDescription<DtsTypes>(),
                SourceFileName = remoteImportTask.SourceFileName,
                UserName = taskInfo.UserId,
                TaskClassName = type == 2 ? "" : type == 0 ? "DTSRemoteImportTask" : "DTSRemoteExportTask",
                ImportTaskConfiguration = ImportTaskConfigurationConverter.Convert(config)
            };

            task.ImportTaskConfiguration.TaskId = task.Id;
            task.ImportTaskConfiguration.TaskName = task.TaskClassName;
            // The remote task's source file and adaptor overwrite whatever the configuration
            // converter produced, so the nested configuration matches the outer Task.
            task.ImportTaskConfiguration.SourceFile = remoteImportTask.SourceFileName;
            task.ImportTaskConfiguration.Adaptor = ((DTSRemoteTask)remoteImportTask).AdaptorName.ToUpper().GetEnumValueFromDescription<DtsTypes>();
            // Keeps the outer DtsType equal to the configuration's adaptor after the overwrite
            // above.
            task.DtsType = task.ImportTaskConfiguration.Adaptor;

            return task;
        }

        /// <summary>
        /// Maps an extraction task. ProjectId is the projectId argument, while ProjectName is still
        /// looked up from taskInfo.ProjectId, so the two can refer to different projects.
        /// </summary>
        public static Task Convert(int projectId, TaskInfo taskInfo, ExtractionTaskConfigurationDTO extractionTaskConfigurationDto, int type, DirectoryServerClient dsc)
        {
            var task = new Task
            {
                Id = taskInfo.Id,
                Title = taskInfo.Name,
                ProjectName = dsc.GetProject(System.Convert.ToUInt32(taskInfo.ProjectId)).Name,
                ProjectId = projectId,
                CreatedOn = taskInfo.CreatedOn,
                AdaptorName = extractionTaskConfigurationDto.Adaptor.ToEnumDescritpion(),
                DtsType = extractionTaskConfigurationDto.Adaptor,
                SourceFileName = extractionTaskConfigurationDto.DestinationFile,
                UserName = taskInfo.UserId,
                TaskClassName = type == 2 ? "" : type == 0 ? "DTSRemoteImportTask" : "DTSRemoteExportTask",
                ExtractTaskConfiguration = ExtractionTaskConfigurationConverter.Convert(extractionTaskConfigurationDto)
            };

            // As with import, the converted extraction configuration must be non-null here. It
            // receives the task id and class name, and its adaptor becomes the Task's DtsType.
            task.ExtractTaskConfiguration.TaskId = task.Id;
            task.ExtractTaskConfiguration.TaskName = task.TaskClassName;
            task.DtsType = task.ExtractTaskConfiguration.Adaptor;

            return task;
        }
    }
}
