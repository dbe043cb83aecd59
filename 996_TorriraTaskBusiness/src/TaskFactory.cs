/*
 * Turns stored task records into runnable task objects. CreateTask switches on the task
 * application, deserializes the task's XML configuration into the matching configuration type and
 * constructs the task class. Unmatched cases, unmet preconditions and exceptions all yield null;
 * exceptions are also logged. Import tasks first resolve their source file through
 * GetFileForSampleImportation, which may fetch a scheduled file by FTP or path, unzip it, or
 * download stored task files into the process Temp folder, and which writes a failed history entry
 * when this goes wrong. Import and export tasks also pass through VerifyTaskDataIsUpToDate, which
 * can reactivate reporting replication and reschedule the task instead of creating it.
 * CreateSystemTask maps a system task type to a parameterless cancellable task.
 */
using System;
using System.Collections.Generic;
using Evsano.Model.ClientDatabase;
using Evsano.API.Enums;
using Torrira.Task.Business.Client;
using System.IO;
using Evsano.Data;
using Evsano.API.Client.DTO;
using Evsano.API.Schedule;
using Evsano.API.Survey;
using Torrira.Task.Business.DTS;
using Torrira.Task.Business.Projects;
using Torrira.Task.Business.Reporting;
using Torrira.StateManagement;
using Torrira.Util;
using Torrira.Business.DataProcessing;
using Evsano.API.Panel;
using Evsano.Framework.Security;
using Torrira.Task.Business.Panel;
using Evsano.API.SurveySimulator.DTO;
using Evsano.Model.EvsanoDatabase;
using Evsano.API.DTO.Client;
using Evsano.API.DTO.Licenses;
using Torrira.Task.Business.License;
using Evsano.API.DTO.LookupTable;
using Torrira.Task.Business.LookupTable;

namespace Torrira.Task.Business
{
    public class TaskFactory
    {
        /// <summary>
        /// The folder is the running executable's path up to and including its last backslash, plus
        /// "Temp\". For example, C:\App\host.exe gives C:\App\Temp\. The folder is created on any
        /// read where it is missing.
        /// </summary>
        public static string TempFolder
        {
            get
            {
                string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                path = path.Substring(0, path.LastIndexOf('\\') + 1) + "Temp\\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// Returns a new GUID on every read, so two reads never give the same key. Callers that
        /// need one key for several paths must keep the value.
        /// </summary>
        public static string UniqueFileKey
        {
            get
            {
                return Guid.NewGuid().ToString() + "_vxf_";
            }
        }

        /// <summary>
        /// Returns null when the application value has no case, when a precondition fails (no
        /// source file, data out of date, no downloaded file), or when anything throws.
        /// </summary>
        public static ITask CreateTask(Evsano.Model.ClientDatabase.Task task, TaskApplication taskApplication, TaskObserver observer, int clientId)
        {
            try
            {
                Task qt = null;

                switch (taskApplication)
                {
                    case TaskApplication.ImportTask:

                        var importOptions = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as DTSBaseImportTaskConfiguration;
                        // Fills importOptions.SourceFileName, and sets it to null on failure, so
                        // the check below then skips creating the task.
                        GetFileForSampleImportation(task, clientId, importOptions, observer);

                        // Because of short-circuiting, the up-to-date check runs only when a
                        // source file was found. Since update is true, a false result has already
                        // reactivated replication and set task.Reschedule.
                        if (!String.IsNullOrEmpty(importOptions.SourceFileName) && VerifyTaskDataIsUpToDate(clientId, task, true))
                        {
                            // The data format is stored as text and compared against the enum
                            // member's name.
                            if (importOptions.DataFormat == ImportationFormat.OpenEndForCoding.ToString())
                            {
                                qt = new Torrira.Task.Business.Quotas.ImportOpenEnd(clientId, task.Id, task.ProjectId, task.Name, importOptions, observer);
                            }
                            else
                            {
                                qt = new Torrira.Task.Business.DTS.DTSRemoteImportTask(clientId, task.Id, task.ProjectId, task.Name, importOptions, observer);
                            }
                            qt.Schedule = importOptions.Schedule;
                            // Import tasks take the FTP connection from their schedule, while
                            // export tasks take it directly from the options.
                            qt.FTPConnection = (importOptions.Schedule != null ? importOptions.Schedule.FTPConnection : null);
                        }

                        break;

                    case TaskApplication.ExportTask:

                        var exportOptions = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as DTSBaseExportTaskConfiguration;

                        // Same replication check as for imports. When it fails, no export task is
                        // built and the task is marked for rescheduling.
                        if (VerifyTaskDataIsUpToDate(clientId, task, true))
                        {
                            if (exportOptions.DataFormat == ExtractionFormat.OpenEndForCoding.ToString())
                            {
                                qt = new Torrira.Task.Business.Quotas.ExportOpenEnd(clientId, task.Id, task.ProjectId, task.Name, exportOptions, observer);
                            }
                            else
                            {
                                qt = new Torrira.Task.Business.DTS.DTSRemoteExportTask(clientId, task.Id, task.ProjectId, task.Name, exportOptions, observer);
                            }
                            qt.Schedule = exportOptions.Schedule;
                            qt.FTPConnection = exportOptions.FTPConnection;
                        }

                        break;

                    case TaskApplication.MarketSightExportation:

                        var databaseOptions = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as DTSBaseExportTaskConfiguration;
                        // No up-to-date check is made for this kind of export.
                        qt = new MarketSightExportTask(clientId, task.Id, task.ProjectId, task.Name, databaseOptions, observer);
                        break;

                    case TaskApplication.QuotasCalculation:

                        var quotasCalculationConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as QuotasCalculationConfigDTO;
                        qt = new Torrira.Task.Business.Quotas.QuotasCalculation(clientId, task.Id, task.ProjectId, task.Name, quotasCalculationConfig, observer);
                        break;

                    case TaskApplication.CopyProject:

                        var copyProjectConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as CopyProjectTaskConfig;
                        qt = new CopyProject(clientId, task.Id, task.ProjectId, task.Name, copyProjectConfig, observer);
                        break;

                    case TaskApplication.ReportingQuestionnaireConvertion:

                        var reportingConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as Torrira.Business.DataProcessing.Reporting.QuestionnaireModelReportingTransformationConfig;
                        qt = new QuestionnaireModelReportingTransformation(clientId, task.Id, task.ProjectId, task.Name, reportingConfig, observer);
                        break;

                    case TaskApplication.ValidatePanelistImportation:

                        var importationOptions = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelistImportationDTO;
                        qt = new ImportPanelistsValidation(clientId, task.Id, task.ProjectId, task.Name, importationOptions, observer);
                        break;

                    case TaskApplication.CommitPanelistImportation:

                         var configOptions = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelistImportationDTO;
                        qt = new ImportPanelistsCommit(clientId, task.Id, task.ProjectId, task.Name, configOptions, observer); 
                        break;

                    case TaskApplication.PanelistExportation:

                        var exportPanelistsConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelistExportationDTO;
                        qt = new ExportPanelist(clientId, task.Id, task.ProjectId, task.Name, exportPanelistsConfig, observer);
                        qt.Schedule = exportPanelistsConfig.Schedule;

                        break;

                    case TaskApplication.PanelSampleUpdate:

                        var panelSampleUpdateConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelSampleUpdateDTO;
                        qt = new PanelSampleUpdate(clientId, task.Id, task.ProjectId, task.Name, panelSampleUpdateConfig, observer);

                        break;

                    case TaskApplication.LinkSampleToSurvey:

                        var linkSampleToSurveyConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as LinkSampleToSurveyTaskConfig;
                        qt = new LinkSampleToSurvey(clientId, task.Id, task.ProjectId, task.Name, linkSampleToSurveyConfig, observer);
                        break;

                    case TaskApplication.PanelDataSynchronization:

                        var config = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelDataSyncronizationDTO;
                        qt = new PanelDataSynchronization(clientId, task.Id, task.ProjectId, task.Name, config, observer);
                        break;

                    case TaskApplication.Simulation:

                        var simulationTaskConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as SimulationTaskDTO;
                        qt = new Simulation(clientId, task.Id, task.ProjectId, task.Name, simulationTaskConfig, observer);
                        break;
                   
                    case TaskApplication.DeleteUsers:
                        var deleteUsersTaskConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as DeleteUsersConfigDTO;
                        // These user tasks are constructed without a project id.
                        qt = new DeleteUsersTask(clientId, task.Id, task.Name, deleteUsersTaskConfig, observer);
                        break;

                    case TaskApplication.RenameUsers:
                        var renameUsersTaskConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as RenameUsersConfigDTO;
                        qt = new RenameUsersTask(clientId, task.Id, task.Name, renameUsersTaskConfig, observer);
                        break;
                    case TaskApplication.ProcessPanelistImportation:
                        {
                            var importationOptionsProcessing = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelistImportationDTO;
                            // Files are downloaded to Temp before construction, and only the first
                            // path is handed to the task. With no files, or an empty first path,
                            // qt stays null.
                            var taskFiles = DownloadTaskFiles(task.Id, clientId);

                            if (taskFiles.Count > 0 && !string.IsNullOrEmpty(taskFiles[0]))
                            {
                                qt = new ImportPanelistsProcessing(clientId, task.Id, task.ProjectId, task.Name, observer, importationOptionsProcessing, taskFiles[0]);
                            }
                        }
                        break;
                    case TaskApplication.ProcessPanelistBatchUpdate:
                        {
                            var importationOptionsProcessing = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelistImportationDTO;
                            var taskFiles = DownloadTaskFiles(task.Id, clientId);

                            if (taskFiles.Count > 0 && !string.IsNullOrEmpty(taskFiles[0]))
                            {
                                qt = new UpdatePanelistsProcessing(clientId, task.Id, task.ProjectId, task.Name, observer, importationOptionsProcessing, taskFiles[0]);
                            }
                        }
                        break;
                    case TaskApplication.SendConfirmationLink:
                        {
                            var panelistConfirmationConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as PanelistSendConfirmationLinkDTO;
                            qt = new SendConfirmationLink(clientId, task.Id, task.ProjectId, task.Name, panelistConfirmationConfig, observer);
                        }
                        break;
                    case TaskApplication.DecrementLicense:
                        {
                            var licenseTAskConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as LicenseTaskDTO;
                            qt = new DecrementLicense(clientId, task.Id, task.ProjectId, task.Name, licenseTAskConfig, observer);
                        }
                        break;
                    case TaskApplication.LookupTableNamesMerge:
                        {
                            var lookupTableNameMergeConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as LookupTableNamesMergeDTO;
                            qt = new MergeLookupTableNames(clientId, task.Id, task.ProjectId, task.Name, lookupTableNameMergeConfig, observer);
                        }
                        break;
                }

                // ApplicationName and ScheduleType are set here once for every task the switch
                // produced.
                if (qt != null)
                {
                    qt.ApplicationName = taskApplication;
                    qt.ScheduleType = task.ScheduleTypeEnum;
                }

                return qt;
            }
            catch (Exception ex)
            {
                // The console shows the inner exception's message when there is one. The logger
                // receives the full exception.
                Console.WriteLine("Cannot Create Task id:{0} name:{1} of type {2}. {3}", task.Id, task.Name, taskApplication.ToString(), ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                Diagnostic.Logger.Error(ex, "Cannot Create Task id:{0} name:{1} of type {2}", task.Id, task.Name, taskApplication.ToString());
            }
            return null;
        }

        /// <summary>
        /// Chooses the import source file, stores it in config.SourceFileName, and fills the
        /// observer's FileSize and FileName. A scheduled file wins, but only when the config has a
        /// schedule and the task has a completed history entry. Otherwise stored task files are
        /// used when any exist. Failing that, an existing local SourceFileName is copied into Temp.
        /// Any exception sends control to the catch block, which records the failure.
        /// </summary>
        private static void GetFileForSampleImportation(Evsano.Model.ClientDatabase.Task task, int clientId, DTSBaseImportTaskConfiguration config, TaskObserver observer)
        {
            int fileCount = DataContext.SystemTask.GetTaskFileCount(task.Id, clientId);
            Evsano.Model.ClientDatabase.TaskHistory lastCompleted = null;
            string newFileNameFromSchedule = string.Empty;
            bool sourceFileFromSchedule = false;

            try
            {
                if (config.Schedule != null)
                {
                    // A scheduled task with no completed run yet skips this branch and falls
                    // through to stored files or the configured path.
                    if ((lastCompleted = DataContext.Get(clientId).Task.GetLastCompletedTaskHistory(task.Id)) != null)
                    {
                        newFileNameFromSchedule = config.Schedule.FileName;
                        // Throws for an invalid path. The catch block appends the message of a
                        // TorriraUncPathException to the history text.
                        UncPath.AssertUNCFilePathIsValide(newFileNameFromSchedule);

                        int extentionStart = newFileNameFromSchedule.LastIndexOf('.');
                        // The temp name is the unique key followed by the extension without its
                        // dot. For example, "data.csv" gives "<guid>_vxf_csv".
                        string sourceFile = TempFolder + UniqueFileKey + newFileNameFromSchedule.Substring(extentionStart + 1);

                        switch (config.Schedule.FileNameType)
                        {
                            case ScheduleFileNameType.CurrentDate:
                                var user = DataContext.System.GetUser(clientId, config.UserId);
                                // If the user is not found, a null time zone is handed to the
                                // offset helper.
                                var timeZoneInfo = user != null ? TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName) : null;
                                DateTime appServerTimeToClientTime = DateTime.UtcNow;
                                var appServerOffsetFromClientTime = Evsano.Data.Schedule.ScheduleHelper.GetTimezoneDefaultOffsetForDate(timeZoneInfo, appServerTimeToClientTime);
                                // Only the Hours and Minutes parts of the offset are added to UTC
                                // now to get the user's local date.
                                var appServerDateTimeToClientDateTime = appServerTimeToClientTime.AddHours(appServerOffsetFromClientTime.Hours).AddMinutes(appServerOffsetFromClientTime.Minutes);
                                // The date goes before the extension, so "\\srv\in\data.csv"
                                // becomes "\\srv\in\data_<yyyy_MM_dd>.csv".
                                newFileNameFromSchedule = newFileNameFromSchedule.Substring(0, extentionStart) + "_" + appServerDateTimeToClientDateTime.ToString("yyyy_MM_dd") + newFileNameFromSchedule.Substring(extentionStart);
                                break;

                            case ScheduleFileNameType.HighestNumber:
                                int fileCountNumber = 0;

                                // Reads the number between the last '_' and the last '.' of the
                                // previous run's file name, and uses that number plus one. For
                                // example, a last name of "data_7.csv" gives 7, and the new name
                                // becomes "data_8.csv". If parsing fails, TryParse leaves 0, so
                                // the suffix is "_1".
                                if (lastCompleted.Filename != null && !string.IsNullOrEmpty(lastCompleted.Filename))
                                {
                                    int start = lastCompleted.Filename.LastIndexOf('_');
                                    int end = lastCompleted.Filename.LastIndexOf('.');

                                    if (end > start)
                                    {
                                        int.TryParse(lastCompleted.Filename.Substring(start + 1, end - start - 1), out fileCountNumber);
                                    }
                                }
                                newFileNameFromSchedule = newFileNameFromSchedule.Substring(0, extentionStart) + "_" + (fileCountNumber + 1).ToString() + newFileNameFromSchedule.Substring(extentionStart);
                                break;
                        }

                        // FTP is used only when a connection with an address is configured;
                        // otherwise the schedule file name is treated as a path and copied.
                        if (config.Schedule.FTPConnection != null && !string.IsNullOrEmpty(config.Schedule.FTPConnection.Address))
                        {
                            Evsano.Data.Security.FTPManager.DownloadFile(config.Schedule.FTPConnection, newFileNameFromSchedule, sourceFile);
                        }
                        else
                        {
                            System.IO.File.Copy(newFileNameFromSchedule, sourceFile);
                            var lastIndex = newFileNameFromSchedule.LastIndexOf('\\');
                            // After a path copy, only the leaf name is kept for display and
                            // history.
                            newFileNameFromSchedule = newFileNameFromSchedule.Substring(lastIndex + 1);
                        }

                        // The zip is extracted into Temp under a fresh unique key, and the first
                        // extracted file becomes the source. If nothing is extracted, the copied
                        // zip stays the source.
                        if (newFileNameFromSchedule.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                        {
                            var files = Torrira.Util.Compresser.DecompressFiles(sourceFile, TempFolder, UniqueFileKey);

                            if (files.Count > 0)
                            {
                                sourceFile = files[0];
                            }
                        }

                        config.SourceFileName = sourceFile;
                        sourceFileFromSchedule = true;
                    }
                }

                // When no scheduled file was fetched, stored task files take priority over the
                // configured path.
                if (!sourceFileFromSchedule && fileCount > 0)
                {
                    var files = DownloadTaskFiles(task.Id, clientId);

                    if (files.Count > 0)
                    {
                        config.SourceFileName = files[0];
                    }
                }
                else if (!sourceFileFromSchedule && File.Exists(config.SourceFileName))
                {
                    // The task works on a Temp copy named with the unique key plus the original
                    // leaf name, leaving the configured file untouched.
                    string sourceFile = TempFolder + UniqueFileKey + config.SourceFileName.Substring(config.SourceFileName.LastIndexOf('\\') + 1);
                    File.Copy(config.SourceFileName, sourceFile);
                    config.SourceFileName = sourceFile;
                }

                if (File.Exists(config.SourceFileName))
                {
                    // Size is in thousands of bytes: 2500 bytes gives 2.5.
                    observer.FileSize = (new FileInfo(config.SourceFileName).Length / 1000.0m);
                }

                int lastIndexOfUnique = -1;
                //replace the file name that the task try to use (includes unique file key) by a clean file name
                if (string.IsNullOrEmpty(newFileNameFromSchedule) && !string.IsNullOrEmpty(config.SourceFileName))
                {
                    // The display name is the text after the last underscore of the temp path. For
                    // example, "..._vxf__sample.csv" gives "sample.csv".
                    if ((lastIndexOfUnique = config.SourceFileName.LastIndexOf('_')) > -1)
                    {
                        newFileNameFromSchedule = config.SourceFileName.Substring(lastIndexOfUnique + 1);
                    }
                }
                observer.FileName = (!string.IsNullOrEmpty(newFileNameFromSchedule)) ? newFileNameFromSchedule : config.SourceFileName;
            }
            catch (Exception ex)
            {
                // On any failure, the task is marked for rescheduling only when its schedule is
                // recurring. SourceFileName is cleared so CreateTask builds nothing. A DTS
                // observer is attached, the creator may be emailed, and a failed history entry is
                // written.
                task.Reschedule = (config.Schedule != null && config.Schedule.ScheduleType == Evsano.API.Schedule.ScheduleType.Recurring);
                task.ScheduleDefinition = config.Schedule;
                config.SourceFileName = null;

                observer.DTSObserver = new DTSTaskObserver(task.Name, config.UserId, task.ProjectId);

                var cl = DataContext.Current.Task.GetTaskCreator(task.Id);
                UserDTO user = cl;

                // Email is attempted only when the observer holds a notification id above zero;
                // the default is -1.
                if (observer.EmailNotificationId > 0)
                {
                    SurveyDTO survey = DataContext.Current.Survey.GetSurvey(task.ProjectId);

                    if (user != null && survey != null)
                    {
                        // The task label is translated from the resource key built from
                        // ImportTask, in the creator's language.
                        string taskName = ApplicationInformation.ResourceManager.Translate(string.Format("Task_{0}", TaskApplication.ImportTask), cl.Language);
                        string emailsubject = ApplicationInformation.ResourceManager.Translate("Message_TaskEmailSubject", cl.Language);
                        emailsubject = string.Format(emailsubject, taskName, task.Name);

                        string emailMessage = ApplicationInformation.ResourceManager.Translate("Message_ImportTaskRanEmail", cl.Language);
                        // The exception message fills the message slot, or the translated "none"
                        // text when the message is empty.
                        string message = (!string.IsNullOrEmpty(ex.Message)) ? ex.Message : ApplicationInformation.ResourceManager.Translate("Global_None", cl.Language);
                        emailMessage = string.Format(emailMessage, taskName.ToLower(), task.Name, survey.Name, message);

                        DataContext.Current.Distribute.UpdateEmailNotificationMessage(observer.EmailNotificationId, emailsubject, emailMessage);
                        DataContext.Current.Distribute.SendEmailInvitationNow(observer.EmailNotificationId);
                    }
                }

                // Only the leaf of the attempted file name is written to history.
                int index = newFileNameFromSchedule.LastIndexOf('\\');

                if (index != -1)
                {
                    newFileNameFromSchedule = newFileNameFromSchedule.Substring(index + 1);
                }

                var taskHistoryId = DataContext.Current.Task.CreateTaskHistory(task.Id);
                // Falls back to "EN" when the task creator is unknown.
                string msg = ApplicationInformation.ResourceManager.Translate("ErrorMessage_FileNotFound", user != null ? user.Language : "EN");
                if (ex.GetType() == typeof(TorriraUncPathException))
                {
                    msg = msg + " (" + ex.Message + ") ";
                }
                DataContext.Current.Task.UpdateTaskHistory(taskHistoryId, TaskStatus.Failed, newFileNameFromSchedule, 0, msg);

            }
        }

        /// <summary>
        /// Returns false only when client replication is active, the survey's replication is
        /// inactive and its reporting data is out of date. With update true, it then reactivates
        /// replication for the survey and sets task.Reschedule.
        /// </summary>
        private static bool VerifyTaskDataIsUpToDate(int clientId, Evsano.Model.ClientDatabase.Task task, bool update = true)
        {
            bool upToDate = true;

            //reactivate reporting replication if reports are not up to date
            if (DataContext.System.ClientReplicationIsActive(clientId) && !DataContext.System.SurveyReplicationIsActive(clientId, task.ProjectId) && DataContext.System.SurveyReportingDataIsOutOfDate(clientId, task.ProjectId))
            {
                upToDate = false;

                if (update)
                {
                    DataContext.System.ReActivateReplicationOnSurvey(clientId, task.ProjectId);
                    task.Reschedule = true;
                }
            }

            return upToDate;
        }

        /// <summary>
        /// All files in one call share one unique key, and each is written to key + "_" + its leaf
        /// name. For example, a stored name "in\a.csv" becomes "&lt;guid&gt;_vxf__a.csv". Returns
        /// an empty list when there are no files or the file list is null.
        /// </summary>
        private static List<string> DownloadTaskFiles(int taskId, int clientId)
        {
            List<string> urls = new List<string>();

            //because we store the stream we can have multiple version of the file
            //to avoid Overwrite exceptions, we create a unique file name using UniqueFileKey
            string file = TempFolder + UniqueFileKey;

            var files = DataContext.SystemTask.GetTaskFiles(taskId, clientId);

            if (files != null && files.Count > 0)
            {
                foreach (var f in files)
                {
                    var filePath = file + "_" + Path.GetFileName(f.Name);
                    using (var fileStream = File.Create(filePath))
                    {
                        // Writes the stored content into the newly created file; disposing the
                        // stream closes the file before its path is returned.
                        DataContext.SystemTask.WriteTaskFile(f.Id, clientId, fileStream);
                    }
                    urls.Add(filePath);
                }
            }
            return urls;
        }

        /// <summary>
        /// Returns null for a type with no case, and also after logging any exception thrown while
        /// constructing the task.
        /// </summary>
        public static ICancellableTask CreateSystemTask(SystemTask task, SystemTaskType taskType)
        {
            try
            {
                ICancellableTask cancellableTask = null;
                switch (taskType)
                {
                    case SystemTaskType.ProcessPanelistChanges:
                        cancellableTask = new ProcessPanelistChanges();
                        break;

                    case SystemTaskType.ResetDeviceUsersAssociations:
                        cancellableTask = new ResetDeviceUsersAssociations();
                        break;
                    case SystemTaskType.UpdatePanelistSurveys:
                        cancellableTask = new UpdatePanelistSurveys();
                        break;
                    case SystemTaskType.EmptyRecycleBinSurveys:
                        cancellableTask = new EmptyRecycleBinSurveys();
                        break;
                    case SystemTaskType.SynchronizeMarketSightDataset:
                        cancellableTask = new SynchronizeMarketSightDatasets();
                        break;
                }
                return cancellableTask;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cannot Create Task id:{0} of type {1}. {2}", task.Id, taskType.ToString(), ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                Diagnostic.Logger.Error(ex, "Cannot Create Task id:{0} of type {1}", task.Id, taskType.ToString());
            }
            return null;
        }
    }
}
