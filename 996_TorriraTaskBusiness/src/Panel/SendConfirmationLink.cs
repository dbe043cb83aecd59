/*
 * Sends confirmation messages to the listed panelists of a panel who have not yet confirmed. The
 * unconfirmed panelists are loaded through the panel services facade. Each message goes out
 * through a survey-engine panel facade built on the panel's project and panel data sources. An
 * exception stops the remaining sends and marks the task failed.
 */
using Evsano.API.Panel;
using Evsano.Data;
using System;
using Torrira.A4Panel.Services;
using Torrira.SurveyEngine.BLL.DataCollectionProjectFacade;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Panel;
using A4Logger = Torrira.Diagnostic.Logger;

namespace Torrira.Task.Business.Panel
{
    /// <summary>
    /// Represents a task which perform the sending of a confirmation link.
    /// </summary>
    public class SendConfirmationLink : Torrira.Task.Business.Task
    {
        /// <summary>
        /// Supplies the panel, the panelist ids to consider, the acting user and a fallback
        /// language.
        /// </summary>
        private readonly PanelistSendConfirmationLinkDTO config;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendConfirmationLink"/> class.
        /// </summary>
        public SendConfirmationLink(int clientId,
                                        int taskId,
                                        int projectId,
                                        string taskName,
                                        PanelistSendConfirmationLinkDTO config,
                                        TaskObserver observer) : base(clientId, taskId, projectId, taskName , observer)
        {
            this.config = config;
        }

        /// <summary>
        /// Execute the task.
        /// </summary>
        protected override void ExecuteTask()
        {
            // Called outside the try, so the observer is reset even if building the facades fails.
            SetTaskToRunning();
            try
            {
                var service = new PanelServicesFacade(DataContext.Config.GetClientPanelDBConnectionString(ClientId),
                                       DataContext.Current.Security,
                                       DataContext.Current.License,
                                       DataContext.Current.Task, config.UserId);
                var pManager = new PanelManager(new ProjectDataSource(ClientId, config.PanelId, true), new PanelDataSource(ClientId), 0);
                var panelFacade = new PanelFacade(null, pManager, false);
                // Returns the unconfirmed panelists among config.PanelistIds for this panel.
                var notConfirmedPanelists = service.Panelist.GetNotConfirmedPanelistsId(config.PanelId, config.PanelistIds);

                foreach (var panelist in notConfirmedPanelists)
                {
                    // A panelist with a ConfirmedOn date is skipped, so only unconfirmed panelists
                    // are sent a link.
                    if (!panelist.ConfirmedOn.HasValue)
                    {
                        // Uses the panelist's own language, or the task's language when the
                        // panelist has none.
                        panelFacade.PanelistConfirmation(panelist.PanelId, panelist.Id, panelist.UserName, panelist.Email, panelist.ActivationCode, ClientId, panelist.Language ?? config.Language);
                    }
                }

                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                // An exception from any panelist ends the loop: panelists before it were already
                // sent their link, those after it are not.
                A4Logger.Error(ex);
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;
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

        private void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = Evsano.API.Enums.TaskStatus.Completed;

            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, "");
        }
    }
}
