/*
 * Rebuilds a panel sample from its stored panelist filter and, when the sample is linked to a
 * survey task, queues that task again. The filter is read from JSON and loses any conditions on
 * surveys in the recycle bin. It is then turned into a query that the panel facade uses to process
 * the sample. A failure marks both the sample and the task as failed.
 */
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.Data;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using A4Logger = Torrira.Diagnostic.Logger;

namespace Torrira.Task.Business.Panel
{
    /// <summary>
    /// Performs the update of linked sample tasks.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Refactor after PG 7.0")]
    public class PanelSampleUpdate : Torrira.Task.Business.Task
    {
        /// <summary>
        /// Supplies the panel and sample ids used by every facade call.
        /// </summary>
        private readonly PanelSampleUpdateDTO config;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelSampleUpdate"/> class.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="taskId"></param>
        /// <param name="projectId"></param>
        /// <param name="taskName"></param>
        /// <param name="config"></param>
        /// <param name="observer"></param>
        public PanelSampleUpdate(int clientId,
            int taskId,
            int projectId,
            string taskName,
            PanelSampleUpdateDTO config,
            TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        /// <summary>
        /// Runs the sample rebuild. Any exception leaves the sample in Failed status and the
        /// observer reporting the error message.
        /// </summary>
        protected override void ExecuteTask()
        {
            // Fetched before the try so the catch block can set the sample status through it.
            var panelFacade = DataContext.Current.Panel;
            try
            {
                SetTaskToRunning();

                var sample = panelFacade.GetSample(config.SampleId);
                var linkedTaskId = sample.LinkedTaskId;
                // The filter is stored as JSON on the sample; ClientId is set on it after it is
                // read.
                var panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(sample.PanelistFilter.Configuration);
                panelistFilter.ClientId = ClientId;
                var surveyIdsInRecycleBin = DataContext.Current.Survey.GetSurveyIdsInRecycleBin();
                // Drops filter conditions that refer to surveys in the recycle bin, before the
                // query is built.
                panelistFilter.RemoveConditionsBasedOnSurveysInRecycleBin(surveyIdsInRecycleBin);

                var panelistFilterQueryBuilder = new Evsano.Data.Facades.Panel.PanelistFilterQueryBuilder(panelistFilter, null, null);
                // The recycle-bin survey ids reach BuildQuery only when the sample has a linked
                // task; otherwise null is passed.
                var query =
                    panelistFilterQueryBuilder.BuildQuery(linkedTaskId.HasValue ? surveyIdsInRecycleBin : null);

                panelFacade.ProcessPanelSample(config.PanelId, config.SampleId, query);

                if (linkedTaskId.HasValue)
                {
                    A4Logger.Info($"Queuing existing link sample to survey task (ID: {linkedTaskId.Value}, PanelId: {config.PanelId}, SampleId: {config.SampleId})", Id);
                    // Sets the linked task back to Queued with the current UTC time, so it runs
                    // again against the rebuilt sample.
                    DataContext.SystemTask.UpdateTrackingTask(linkedTaskId.Value,
                                                                      ClientId,
                                                                      TaskApplication.LinkSampleToSurvey,
                                                                      Evsano.API.Enums.TaskStatus.Queued,
                                                                      DateTime.UtcNow);
                }

                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                // Runs first in the handler, before the observer is marked failed.
                panelFacade.UpdateSampleStatus(config.PanelId, config.SampleId, SampleStatus.Failed, null);

                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;

                A4Logger.Error(Id, null, ex, null);
            }
        }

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
