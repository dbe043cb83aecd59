/*
 * Commits a staged panelist importation into a panel as a background task, then requeues the other
 * importations of the same panel that are still pending. The commit runs in a fixed order on the
 * panel facade: a before-commit update, a start call, a batched loop over panelist identifier
 * ranges, and an end call. The ranges run from the importation's first panelist to its last, and a
 * range that loses a SQL Server deadlock is retried after a wait. Any failure marks both the task
 * observer and the importation as failed, and the restart of pending importations runs whatever
 * the outcome.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Data.Facades.Security;
using Evsano.Framework.Configuration;
using System;
using System.Data.SqlClient;
using A4Logger = Torrira.Diagnostic.Logger;
using A4Task = Torrira.Task.Business.Task;
using Torrira.A4Panel.Services;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Torrira.Task.Business.Panel
{
    /// <summary>
    /// Represents a task which commit a panelist system importation.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Refactor after PG 7.0")]
    public class ImportPanelistsCommit : A4Task
    {
        /// <summary>
        /// Holds the panel, importation and acting user ids; the commit calls and the restart step
        /// both read it.
        /// </summary>
        private PanelistImportationDTO config;
        /// <summary>
        /// Name of the application setting that supplies the width of each committed panelist
        /// range.
        /// </summary>
        private const string PanelModifLogsBatchSizeKey = "PanelModifLogsBatchSize";
        /// <summary>
        /// Fallback width passed to GetInt along with the setting key.
        /// </summary>
        private const int DefaultBatchSize = 1000;


        /// <summary>
        /// Initializes a new instance of the ImportPanelistsCommit class.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="taskId">The task id</param>
        /// <param name="projectId">The project id.</param>
        /// <param name="taskName">The task name.</param>
        /// <param name="config">The importation configuration.</param>
        /// <param name="observer">The task observer.</param>
        public ImportPanelistsCommit(int clientId,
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
            // Runs before the try block, so it also runs when the panel facade lookup below fails.
            SetTaskToRunning();

            // Fetched before the try so the catch block can use the same facade to mark the
            // importation failed.
            var panelFacade = DataContext.Current.Panel;
            try
            {
                // These two calls run once, before any range is committed; EndCommitImportation
                // runs only after the loop has finished without throwing.
                panelFacade.UpdateImportationBeforeCommit(config.PanelId, config.ImportationId);
                panelFacade.StartCommitImportation(config.PanelId, config.ImportationId, config.UserId);

                var batchSize = ConfigManager.ApplicationConfig.GetInt(PanelModifLogsBatchSizeKey, DefaultBatchSize);
                // The importation's first and last panelist identifiers bound the range loop.
                var startRange = panelFacade.ImportationFirstPanelist(config.PanelId, config.ImportationId);
                var lastPanelist = panelFacade.ImportationLastPanelist(config.PanelId, config.ImportationId);

                // Look for panelists range of batchsize+1
                var from = startRange;
                // Both ends go to CommitImportation, and the next range starts one past the
                // previous end. With a width of 1000 and a first identifier of 1, the ranges are
                // 1–1001, 1002–2002, 2003–3003 and so on.
                var to = from + batchSize;

                // If deadlock detected, wait before retrying
                var waitOnDeadlockInSeconds = 10;
                // Retry up to deadlockTryCount times before throwing
                var deadlockTryCount = 3;
                // Counts deadlocks on the current range and is reset to 0 after each successful
                // range, so the retry limit applies to each range, not to the whole commit.
                var currentTryCount = 0;
                do
                {
                    try
                    {
                        panelFacade.CommitImportation(config.PanelId, config.ImportationId, config.UserId, from, to);
                        currentTryCount = 0;
                    }
                    catch (SqlException sqlEx) when (sqlEx.Number == 1205)  // Deadlock victim
                    {
                        // The count is checked before it is incremented, so a range gets a first
                        // attempt plus three retries. Deadlocks on attempts 1–3 raise the count to
                        // 1, 2 and 3, with a 10-second wait after each. A fourth deadlock throws,
                        // after 30 seconds of waiting in total.
                        if (currentTryCount >= deadlockTryCount)
                        {
                            throw new Exception($"Commit panelist importation failed because a SQL deadlock occured {currentTryCount} times in {waitOnDeadlockInSeconds * deadlockTryCount} seconds.");
                        }

                        // The pre-increment inside the interpolation means the new count is
                        // logged.
                        A4Logger.Warning($"Deadlock whlile commiting import batch. Try count {++currentTryCount}. Next try in {waitOnDeadlockInSeconds} seconds.");
                        System.Threading.Thread.Sleep(waitOnDeadlockInSeconds * 1000);
                        // In a do-while, continue goes straight to the loop condition without
                        // moving from and to, so the same range is tried again.
                        continue;
                    }
                    // The range moves forward only after CommitImportation returns normally.
                    from = to + 1;
                    to = from + batchSize;
                }
                while (from < lastPanelist);

                panelFacade.EndCommitImportation(config.PanelId, config.ImportationId, config.UserId);

                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                // Every exception from the steps above ends up here, including the one thrown at
                // the deadlock limit. Its message is shown on the observer and stored on the
                // importation.
                A4Logger.Error(ex);
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;

                panelFacade.SetImportationAsFailed(config.PanelId, config.ImportationId, ex.Message);
            }
            finally
            {
                // Runs after both success and failure, and still runs if the catch block throws.
                RestartPendingPanelistImportTasks(config.PanelId);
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

            // Saves the 100% progress to the task record with an empty message.
            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, "");
        }

        /// <summary>
        /// Restart the panelist importation tasks which are in the pending state for the specified panel.
        /// By restarting, the pending task are put back in the queue to be processed.
        /// </summary>
        /// <param name="panelId">The identifier of the panel.</param>
        private void RestartPendingPanelistImportTasks(int panelId)
        {
            // Builds a services facade bound to this client's panel database, acting as the user
            // who ran the commit.
            var panelService = new PanelServicesFacade(DataContext.Config.GetClientPanelDBConnectionString(ClientId),
                                               DataContext.Current.Security,
                                               DataContext.Current.License,
                                               DataContext.Current.Task, config.UserId);

            // Only importations in Pending status are restarted, and the list is materialized
            // before the loop changes any status.
            var pendingImportation = panelService.PanelistImport.GetPanelistImports(panelId)
                                                 .Where(p => p.Status == ImportStatus.Pending).ToList();
            foreach (var importation in pendingImportation)
            {
                try
                {
                    // The new GUID gives each restart task a distinct name, even when the same
                    // importation is restarted more than once.
                    var nodeName = $"Restart Panelist Importation {importation.Id} with name {Guid.NewGuid().ToString()}";
                    // This local shadows the task's config field inside the loop body. The
                    // restarted importation runs as the user who created it, not as the user who
                    // ran the commit.
                    var config = (new PanelistImportationDTO() { PanelId = panelId, ImportationId = importation.Id, UserId = importation.CreatedById });
                    // Clears panelist resolution for that importation and sets its status back to
                    // Pending. A processing task is then created, queued to run at once.
                    panelService.Panelist.ResetPanelistsResolution(config.ImportationId);
                    panelService.PanelistImport.UpdateImportationStatus(panelId, config.ImportationId, ImportStatus.Pending);
                    panelService.Panel.CreatePanelistImportTask(panelId, config.UserId, nodeName, config, TaskApplication.ProcessPanelistImportation,
                                                                DateTime.UtcNow, ScheduleType.ExecuteNow, Evsano.API.Enums.TaskStatus.Queued);
                }
                catch (Exception ex)
                {
                    // A failed restart marks only that importation as failed; the loop goes on to
                    // the rest.
                    A4Logger.Error(ex);
                    DataContext.Current.Panel.SetImportationAsFailed(panelId, importation.Id, ex.Message);
                }
            }
        }

    }
}
