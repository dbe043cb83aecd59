using System;

using Evsano.Data;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.API.Enums;
using Torrira.Business.DataProcessing;
using Torrira.A4Panel.Services;
using Evsano.Data.Facades;
using Torrira.Diagnostic;
using Evsano.Data.Facades.Panel;

namespace Torrira.Task.Business.Panel
{
    public class LinkSampleToSurvey : Task
    {
        /// <summary>
        /// In batch insert (used for depuplicate scenario), we process panelist by batch of 1000 
        /// to avoid a global lock of the Questionnaire/Survey Database
        /// </summary>
        private const int NumberOfPanelistToLinkPerBatch = 1000;

        LinkSampleToSurveyTaskConfig config;

        public LinkSampleToSurvey(
            int clientId,
            int taskId,
            int projectId,
            string taskName,
            LinkSampleToSurveyTaskConfig config,
            TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
            this.Schedule = config.Schedule;

            observer.DTSObserver = new DTSTaskObserver(taskName,
                this.config.UserId, projectId);
        }

        #region Task.ExecuteTask implementation

        protected override void ExecuteTask()
        {
            PanelFacade panel = DataContext.Current.Panel;

            try
            {
                SetTaskToRunning();

                // This count bounds the batch loop; with zero panelists no batch runs, but
                // finalization still happens.
                int rowcount = panel.GetSamplePanelistCount(this.config.PanelId, this.config.SampleId);

                if (rowcount > 0)
                {
                    if (!config.AutoGeneratePIN)
                    {
                        // May throw duplicate panelist exception
                        panel.LinkingSampleWillCreateDuplicates(
                            this.config.ClientId, this.config.PanelId, this.config.SampleId,
                            this.config.DestinationSurveyId,
                            this.config.AutoGeneratePIN, this.config.PINAttributeSource, true);
                    }

                    int currentRunningIndex = 0;
                    int numberOfRecordsToReturn = NumberOfPanelistToLinkPerBatch;

                    do
                    {
                        // Check if we are at the end of the list, then getting the range of the remaining records to be processed
                        if (currentRunningIndex + numberOfRecordsToReturn > rowcount)
                        {
                            // The last batch is trimmed to what remains: with 2500 panelists the
                            // batches are (0,1000), (1000,1000) and (2000,500).
                            numberOfRecordsToReturn = rowcount - currentRunningIndex;
                        }

                        // Link Samples into cluster 1 batch
                        panel.LinkSampleToSurveyBatch(
                            this.config.ClientId, this.config.PanelId, this.config.SampleId, this.config.DestinationSurveyId,
                            this.config.UserId, this.config.DoPanelistDataTransfer, this.config.DoSurveyDataCopy, this.config.SourceSurveyId,
                            this.config.AutoGeneratePIN, this.config.PINAttributeSource,
                            currentRunningIndex, numberOfRecordsToReturn, false);

                        // Reports the share done before this batch, computed in long so index*100
                        // cannot overflow. For 2500 panelists this gives 0, 40 and 80, and 100
                        // comes only from SetTaskToCompleted.
                        this.ReportProgress((int)((long)currentRunningIndex * 100 / rowcount));
                        currentRunningIndex = currentRunningIndex + numberOfRecordsToReturn;

                    } while (currentRunningIndex < rowcount);
                }

                Logger.Info($"FinalizeLinkSampleToSurvey (ID: {Id}, PanelId: {this.config.PanelId}, SampleId: {this.config.SampleId})", Id);
                // Runs after all batches, passing the destination survey's name as looked up from
                // the survey facade.
                panel.FinalizeLinkSampleToSurvey(this.config.PanelId, this.config.SampleId, this.config.DestinationSurveyId, DataContext.Current.Survey.GetSurveyName(this.config.DestinationSurveyId));

                // Duplicate PINs do not fail the task; the DuplicatePINException message is shown
                // while the status still becomes Completed.
                if (DataContext.Current.Respondent[this.config.DestinationSurveyId].HasDuplicateRespondentPIN(false))
                {
                    observer.Message = new DuplicatePINException().Message;
                }
                else
                {
                    observer.Message = string.Empty;
                }

                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                // Besides the observer, the sample itself is set to Failed. The exception is
                // logged with the task id and not rethrown.
                panel.UpdateSampleStatus(this.config.PanelId, this.config.SampleId, SampleStatus.Failed);

                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;
                Logger.Error(Id, null, ex, null);
            }
        }

        #endregion

        private void SetTaskToRunning()
        {
            observer.Message = string.Empty;
            observer.Status = Evsano.API.Enums.TaskStatus.Running;
            observer.Progress = 0;
        }

        private void ReportProgress(int progress)
        {
            observer.Progress = progress;
        }

        private void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = Evsano.API.Enums.TaskStatus.Completed;
            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, "");
        }

    }
}
