using Evsano.API.Panel;
using Evsano.Data;
using System;
using A4Logger = Torrira.Diagnostic.Logger;

namespace Torrira.Task.Business.Panel
{
    /// <summary>
    /// Represents a task which performs the validation of the panelist importation.
    /// </summary>
    public class ImportPanelistsValidation : Torrira.Task.Business.Task
    {
        private PanelistImportationDTO config;
 
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportPanelistsValidation"/> class.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="taskId"></param>
        /// <param name="projectId"></param>
        /// <param name="taskName"></param>
        /// <param name="observer"></param>
        /// <param name="config"></param>
        public ImportPanelistsValidation(int clientId,
                                        int taskId,
                                        int projectId,
                                        string taskName,
                                        PanelistImportationDTO config,
                                        TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        /// <summary>
        /// Execute the task.
        /// </summary>
        protected override void ExecuteTask()
        {
            try
            {
                SetTaskToRunning();
                var panelFacade = DataContext.Current.Panel;
                // Validation must finish before the importation is updated with its results; a
                // failure skips that update.
                panelFacade.ValidateImportation(config.PanelId, config.ImportationId);
                panelFacade.UpdateImportationAfterValidation(config.PanelId, config.ImportationId);

                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                // Unlike commit, a failed validation does not mark the importation as failed; only
                // the task fails.
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;

                A4Logger.Error(ex);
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
