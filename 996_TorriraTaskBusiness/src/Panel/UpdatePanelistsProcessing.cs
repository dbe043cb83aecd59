using Evsano.API.Panel;
using Evsano.Data;
using System;
using System.IO;
using A4Task = Torrira.Task.Business.Task;
using Torrira.A4Panel.Services;
using A4Logger = Torrira.Diagnostic.Logger;

namespace Torrira.Task.Business.Panel
{
    /// <summary>
    /// Represents a task which performs the update of a panelist importation feed.
    /// </summary>
    public class UpdatePanelistsProcessing : A4Task
    {
        private readonly PanelistImportationDTO config;
        private readonly string filename;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatePanelistsProcessing"/> class.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="projectId">The project id.</param>
        /// <param name="taskName">The task name.</param>
        /// <param name="observer">The task observer.</param>
        /// <param name="config">The importation configuration.</param>
        /// <param name="filename">The filename.</param>
        public UpdatePanelistsProcessing(int clientId,
                                        int taskId,
                                        int projectId,
                                        string taskName,
                                        TaskObserver observer, PanelistImportationDTO config, string filename) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
            this.filename = filename;
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        protected override void ExecuteTask()
        {
            SetTaskToRunning();

            var service = new PanelServicesFacade(DataContext.Config.GetClientPanelDBConnectionString(ClientId),
                                          DataContext.Current.Security,
                                          DataContext.Current.License,
                                          DataContext.Current.Task, config.UserId);

            try
            {
                // Status is set to Processing before reading the file so the import shows as busy
                // during the update.
                service.PanelistImport.UpdateImportationStatus(config.PanelId, config.ImportationId, ImportStatus.Processing);

                // The file stream is handed over and not disposed here.
                var result = service.PanelistImport.UpdateImportPanelist(config.PanelId, config.ImportationId, File.OpenRead(filename), config.Separator, config.UserId);

                // Row errors give Warning, not failure; only an exception marks the importation
                // failed.
                var finalStatus = result.Errors.Count > 0 ? ImportStatus.Warning : ImportStatus.Completed;

                service.PanelistImport.UpdateImportationStatus(config.PanelId, config.ImportationId, finalStatus);

                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                A4Logger.Error(ex);
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;

                // The failure text is stored on the importation as well as the task.
                DataContext.Current.Panel.SetImportationAsFailed(config.PanelId, config.ImportationId, ex.Message);
            }
        }

        /// <summary>
        /// Sets the status of the task to running.
        /// </summary>
        private void SetTaskToRunning()
        {
            observer.Message = string.Empty;
            observer.Status = Evsano.API.Enums.TaskStatus.Running;
            observer.Progress = 0;
        }

        /// <summary>
        /// Sets the status of the task to completed.
        /// </summary>
        private void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = Evsano.API.Enums.TaskStatus.Completed;

            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, "");
        }
    }
}
