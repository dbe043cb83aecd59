/*
 * Reads a panelist file into a panel import and then schedules a one-time validation task for that
 * import. The import record moves to Processing and then Completed; if anything throws, it is
 * marked failed with the exception message. Meanwhile the shared observer tracks Running,
 * Completed or Failed.
 */
using Evsano.API.DTO.Panel;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.Data;
using Torrira.A4Panel.Services;
using Torrira.Diagnostic;
using System;
using System.Linq;

namespace Torrira.Task.Business.Panel
{
    public class ImportPanelistsProcessing : Task
    {
        private readonly PanelistImportationDTO config;
        private readonly string filename;

        public ImportPanelistsProcessing(
            int clientId,
            int taskId,
            int projectId,
            string taskName,
            TaskObserver observer,
            PanelistImportationDTO config,
            string filename) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
            this.filename = filename;
        }

        #region Task.ExecuteTask implementation
        protected override void ExecuteTask()
        {
            PanelServicesFacade service = new PanelServicesFacade(
                DataContext.Config.GetClientPanelDBConnectionString(ClientId),
                DataContext.Current.Security,
                DataContext.Current.License,
                DataContext.Current.Task, this.config.UserId);

            // Do not import twice the same file in case of parallel task execution
            if (service.PanelistImport.GetPanelistImports(this.config.PanelId).Any(p => p.Status == Evsano.API.Panel.ImportStatus.Failed))
            {
                // Returning here leaves the observer and the import record untouched. It applies
                // whenever any import of the panel, not only this one, has status Failed.
                return;
            }

            SetTaskToRunning();

            try
            {
                // Status becomes Processing before the file is read, so an import error leaves it
                // Processing until the catch marks it failed.
                service.PanelistImport.UpdateImportationStatus(this.config.PanelId, config.ImportationId, Evsano.API.Panel.ImportStatus.Processing);
                service.PanelistImport.ImportPanelist(this.config.PanelId, config.ImportationId, config.Separator, System.IO.File.OpenRead(filename), this.config.UserId);

                // The validation task is created as Pending with the same config, scheduled once
                // at the current UTC time. This happens before the import is marked Completed.
                service.Panel.CreatePanelistImportTask(this.config.PanelId, this.config.UserId, taskName, this.config, TaskApplication.ValidatePanelistImportation, DateTime.UtcNow, Evsano.API.Enums.ScheduleType.OneTimeOnly, Evsano.API.Enums.TaskStatus.Pending);
                service.PanelistImport.UpdateImportationStatus(this.config.PanelId, config.ImportationId, Evsano.API.Panel.ImportStatus.Completed);
                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;

                // The failure is also stored on the import itself, carrying the exception message.
                DataContext.Current.Panel.SetImportationAsFailed(this.config.PanelId, config.ImportationId, ex.Message);
            }
        }
        #endregion

        private void SetTaskToRunning()
        {
            observer.Message = string.Empty;
            observer.Status = Evsano.API.Enums.TaskStatus.Running;
            observer.Progress = 0;
        }

        private void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = Evsano.API.Enums.TaskStatus.Completed;
            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, "");
        }
    }
}
