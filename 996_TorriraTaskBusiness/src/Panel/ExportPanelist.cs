/*
 * Exports panelists matching a sanitized filter to an Excel or CSV file, stores it as the task's
 * file and, when PublishToFTP is set, sends it to an FTP server. ExecuteTask builds the
 * user-facing file name, the filter query and the export options. It writes the export into a
 * temporary file that is removed when its stream closes, then passes that same stream to the task
 * file store and to UploadFileToFTP. Status, progress and the exported row count flow through the
 * shared observer, and any failure ends the task as Failed without rethrowing.
 */
using Evsano.API.DTO.Panel;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Security;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Torrira.Business.DataProcessing;
using Torrira.A4Panel.Services;
using Torrira.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrira.Diagnostic;
using Evsano.Data.Facades.Panel;
using Evsano.API.Panel;
using Evsano.Framework.Utilities;

namespace Torrira.Task.Business.Panel
{
    public class ExportPanelist : Task
    {
        private PanelistExportationDTO config;

        public ExportPanelist(
            int clientId,
            int taskId,
            int projectId,
            string taskName,
            PanelistExportationDTO config,
            TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
            // ExecuteTask later writes the case count to this DTS observer, and UploadFileToFTP
            // marks it unsuccessful on failure.
            observer.DTSObserver = new DTSTaskObserver(taskName, this.config.UserId, projectId);
        }

        /// <summary>
        /// Expects the stream to be positioned at its start. With CompressFiles, the stream is
        /// copied to a temp file named exportFileName and zipped under the same name with a .zip
        /// extension, so Export_Retail.csv becomes Export_Retail.zip; that zip is uploaded. Both
        /// temp files are deleted in the finally block even when the upload throws. On any error
        /// the task record and the observer are set to Failed, FTPTransferError is raised and the
        /// exception is rethrown.
        /// </summary>
        protected void UploadFileToFTP(string exportFileName, Stream fileStream)
        {
            string workTable = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");

            try
            {
                FTPConnection fTPConnection = new FTPConnection(config.FTPAddress, config.FTPUsername, config.FTPPassword,
                    config.FTPFolder, config.FTPSecurity, config.CompressFiles, config.OpenSSHPrivateKey);

                string exportFile = exportFileName;

                if (config.CompressFiles)
                {
                    string fileName = Path.ChangeExtension(exportFileName, ".zip");
                    exportFile = workTable + @"\" + fileName;
                    string tempFile = workTable + @"\" + exportFileName;

                    using (FileStream tempStream = File.Create(tempFile))
                    {
                        fileStream.CopyTo(tempStream);
                    }

                    Compresser.CompressFiles(fileName, workTable, new List<string>() { tempFile }, true);

                    try
                    {
                        using (FileStream exportStream = File.OpenRead(exportFile))
                        {
                            Evsano.Data.Security.FTPManager.UploadFile(fTPConnection, fileName, exportStream);
                        }
                    }
                    finally
                    {
                        File.Delete(tempFile);
                        File.Delete(exportFile);
                    }
                }
                else
                {
                    Evsano.Data.Security.FTPManager.UploadFile(fTPConnection, exportFileName, fileStream);
                }
            }
            catch (Exception ex)
            {
                // The failure is written to the task record here, while the outer catch in
                // ExecuteTask only updates the observer.
                DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, Evsano.API.Enums.TaskStatus.Failed, null, ex.Message, true);
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;
                this.FTPTransferError = true;
                if (observer.DTSObserver != null) observer.DTSObserver.Success = false;
                throw;
            }
        }

        #region Task.ExecuteTask implementation
        protected override void ExecuteTask()
        {
            try
            {
                SetTaskToRunning();

                PanelServicesFacade service = new PanelServicesFacade(
           DataContext.Config.GetClientPanelDBConnectionString(ClientId),
           DataContext.Current.Security,
           DataContext.Current.License,
           DataContext.Current.Task, this.config.UserId);

                string fileExtension = (config.ExportFormat == Evsano.API.Enums.Panel.ExportFormat.Excel)
                    ? "xlsx"
                    : "csv";

                // Without a DestinationFileName the task name is the base, and the extension is
                // always appended, so a destination of Weekly becomes Weekly.csv.
                string exportFile = (string.IsNullOrEmpty(config.DestinationFileName) ? taskName + "." + fileExtension
                    : config.DestinationFileName + "." + fileExtension);

                // Placeholders are replaced in either case. $p or $P becomes the panel name, which
                // is empty when the lookup returns null. $d or $D becomes the UTC date as
                // yyyyMMdd, and $h or $H becomes the UTC time as HHmmss. For example,
                // Export_$p.csv with panel Retail becomes Export_Retail.csv.
                var panelName = DataContext.Current.Panel.GetPanelName(config.PanelId)?.Name ?? string.Empty;
                exportFile = exportFile.Replace("$p", panelName).Replace("$d", DateTime.UtcNow.ToString("yyyyMMdd")).Replace("$h", DateTime.UtcNow.ToString("HHmmss"));
                exportFile = exportFile.Replace("$P", panelName).Replace("$D", DateTime.UtcNow.ToString("yyyyMMdd")).Replace("$H", DateTime.UtcNow.ToString("HHmmss"));

                string workTable = ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira");
                // The temp file gets a GUID name so concurrent exports sharing the temp folder do
                // not collide; the user-facing name is only used when storing and uploading.
                var exportFileName = String.Format("{0}.{1}", Guid.NewGuid(), fileExtension);
                string path = Path.Combine(workTable, exportFileName);

                // The client id is set before sanitizing and query building, so both steps see it.
                this.config.PanelistFilter.ClientId = ClientId;
                this.config.PanelistFilter = InputSanitizer.SanitizeFilterDefinition(this.config.PanelistFilter);
                var panelistFilterQueryBuilder = new PanelistFilterQueryBuilder(this.config.PanelistFilter, null, this.config.UserTimeZone);
                var whereQuery = panelistFilterQueryBuilder.BuildQuery();

                string selectedAttributeIdsQuery = null;
                string selectedSystemAttributeNamesQuery = null;

                // Positive attribute ids are joined as a comma list, and negative ids are passed
                // by bracketed name. With attributes 5, 12 and -1 named Email this gives 5,12 and
                // [Email]. With no attributes, both queries stay null.
                if (this.config.Attributes.Any())
                {
                    selectedAttributeIdsQuery = string.Join(",", this.config.Attributes.Where(a => a.Id > 0).Select(a => a.Id));
                    selectedSystemAttributeNamesQuery = string.Join(",", this.config.Attributes.Where(a => a.Id < 0).Select(a => "[" + a.Name + "]"));
                    // ConvertToAge swaps the DateOfBirth name for Age inside the system list, so
                    // [DateOfBirth] becomes [Age].
                    if (this.config.AdditionalExportOptions != null && this.config.AdditionalExportOptions.ConvertToAge)
                    {
                        selectedSystemAttributeNamesQuery = selectedSystemAttributeNamesQuery.Replace("DateOfBirth", "Age");
                    }
                }

                PanelistExportOptions exportOptions = new PanelistExportOptions(config.PanelId, whereQuery)
                {
                    BatchSize = ConfigManager.ApplicationConfig.GetInt("ExportFileBatchSize", 10000),
                    SelectedAttributeIdsQuery = selectedAttributeIdsQuery,
                    SelectedSystemAttributeNamesQuery = selectedSystemAttributeNamesQuery,
                    EnablePanelistTraceability = DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnablePanelistTraceability.ToString()),
                    AdditionalOptions = config.AdditionalExportOptions
                };

                // Only users without PII read rights get the secure placeholder set on the
                // options.
                if (!DataContext.Current.Security.CanReadPII(config.UserId))
                {
                    exportOptions.Placeholder = DataContext.Current.Security.GetSecurePlaceholder();
                }

                // create temp file stream, deleted when closed.
                int exportedCount;
                using (FileStream tempExportStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose))
                {
                    if (config.ExportFormat == Evsano.API.Enums.Panel.ExportFormat.Excel)
                    {
                        exportedCount = service.PanelistExport.ExportToExcel(tempExportStream, exportOptions);
                    }
                    else
                    {
                        exportedCount = service.PanelistExport.ExportToCsv(tempExportStream, exportOptions);
                    }

                    // reset the position before upload to prevent issues with pointer position > 0
                  tempExportStream.Position = 0;

                  // Earlier files of this task are deleted first, so the task keeps only this
                  // export.
                  DataContext.Current.Task.DeleteTaskFiles(ClientId, taskId);
                    DataContext.Current.Task.CreateTaskFile(taskId, exportFile, fileExtension, tempExportStream);

                    if (config.PublishToFTP)
                    {
                      // The stream is rewound again so the upload starts at the first byte,
                      // whatever position storing the task file left it at.
                      tempExportStream.Position = 0;
                        this.UploadFileToFTP(exportFile, tempExportStream);
                    }

                }
                observer.DTSObserver.CaseCount = exportedCount;
                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                // Failures, including the rethrow from UploadFileToFTP, are logged and recorded on
                // the observer only.
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;
                Logger.Error(ex);
            }
        }

        #endregion

        private void SetTaskToRunning()
        {
            observer.Message = string.Empty;
            observer.Status = Evsano.API.Enums.TaskStatus.Running;
            observer.Progress = 0;
        }
        
        /// <summary>
        /// Besides the observer, progress 100 with an empty message is written to the system task
        /// record.
        /// </summary>
        private void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = Evsano.API.Enums.TaskStatus.Completed;
            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, "");
        }

    }
}
