/*
 * Decides, each time the task runs, whether to refresh SMS delivery statuses for one survey's
 * distribution, and records the outcome on the recurring-task row. A one-time task always fetches.
 * A recurring one fetches only when the configured interval has passed since its last run and its
 * configured lifetime since creation has not, and it is marked Completed once that lifetime is
 * over. The fetch is delegated to MailjetSenderService: the row is set to Running first, and the
 * finally block writes the final status with a pending flag that keeps non-completed recurring
 * tasks scheduled.
 */
using System;
using Evsano.Framework.Security;
using Evsano.Data.Helpers;
using Evsano.Model.ClientDatabase;
using Evsano.Data.Respondent;
using Torrira.SAT.BLL.SMS;
using Torrira.Diagnostic;
using Evsano.Data;
using Evsano.API.Enums;

namespace Torrira.EmailManagement.Task.Sender
{
    public class SMSStatusFetchingTask : EmailManagement.Task.Task
    {
        #region Properties

        Evsano.Model.EvsanoDatabase.VTS_RecurringTask CurrentTask { get; }

        #endregion
        #region Constructor

        /// <summary>
        /// Passes 0 as task and distribution id, so the base start routine skips creating
        /// invitation task history; everything the run needs comes from currentTask.
        /// </summary>
        public SMSStatusFetchingTask(int clientId, Evsano.Model.EvsanoDatabase.VTS_RecurringTask currentTask)
            : base(0, clientId /* id of the client that has created the task */,
            null /* start now */, 0, null)
        {
            this.CurrentTask = currentTask;
        }

        #endregion

        #region Management

        protected override void ExecuteTask()
        {

            #region variables

            string executionResult = string.Empty;
            string taskStatus = string.Empty;
            bool isOneTimeTaskExecution = this.CurrentTask.RecurrenceType == RecurrenceTypeEnum.OneTime.ToString();
            bool isProcessPossibleForNow = false;
            bool isRecurringTaskRunNotExpired = false;
            // Starts true and is cleared only in the too-early branch, so the final status update
            // receives false for its two exception arguments only in that case.
            bool isAnyExceptionOccurhappen = true;
            // Added to allow repetative status fetch process till configured number of hours (If initial task creation time is passed configured time)
            DateTime lastExecutionDate = this.CurrentTask.LastExecutionDatetime ?? this.CurrentTask.CreationDatetime.Value;

            #endregion
            try
            {
                if (!isOneTimeTaskExecution)
                {
                    // store minutes as appconfiguration value
                    var intervalTimeToRepeatMinutes = DataContext.Get(this.CurrentTask.ClientId).Configuration.GetClientSetting<int>("RefreshDistributionStatusAfterMinutes", 1);
                    // Both settings are per client and default to 1 minute and 12 hours. Example:
                    // for a task created 13 hours ago, the run is past its lifetime and goes to
                    // the Completed branch whatever the interval says.
                    var runNotExpiredTillHour = DataContext.Get(this.CurrentTask.ClientId).Configuration.GetClientSetting<int>("RefreshDistributionStatusTillHours", 12);
                    isProcessPossibleForNow = lastExecutionDate.AddMinutes(intervalTimeToRepeatMinutes) <= DateTime.UtcNow;
                    isRecurringTaskRunNotExpired = (DateTime.UtcNow - this.CurrentTask.CreationDatetime.Value).TotalHours <= runNotExpiredTillHour;
                }
                // Example with defaults: with the last run at 10:00 and now at 10:00:30, 10:01 is
                // later than now, so the else branch below records Failed without fetching.
                if (isOneTimeTaskExecution || (isProcessPossibleForNow && isRecurringTaskRunNotExpired))
                {
                    var taskRunner = new MailjetSenderService();
                    Evsano.Data.DataContext.System.UpdateRecurringTaskStatusById(this.CurrentTask.Id, TaskStatus.Running.ToString(), executionResult, false, false, false);
                    // The service returns true or false for the fetch and writes its details into
                    // executionResult through ref, which is what the finally block stores.
                    taskStatus = taskRunner.UpdateSMSDistributionRespondentWithLatestStatus(this.CurrentTask.ClientId, this.CurrentTask.SurveyId, CurrentTask.TaskId, ref executionResult) ? TaskStatus.Completed.ToString() : TaskStatus.Failed.ToString();
                }
                else if (!isRecurringTaskRunNotExpired)
                {
                    taskStatus = TaskStatus.Completed.ToString();
                    executionResult = string.Format("Current task is marked completed after {0} attempts on {1}", this.CurrentTask.TotalExecutionCount, DateTime.UtcNow);
                }
                else
                {
                    isAnyExceptionOccurhappen = false;
                    taskStatus = TaskStatus.Failed.ToString();
                    executionResult = string.Format("Current task couldn't be executed right now ({0}) as it was last executed on {1}", DateTime.UtcNow, lastExecutionDate);
                }
            }
            catch (Exception ex)
            {

                Logger.Error(this.CurrentTask.Id, CurrentTask.TaskApplication, ex, string.Format("Could not execute SMS status fetch (name={0}, survey id={1}). Error message: {2}", CurrentTask.TaskApplication, CurrentTask.SurveyId, ex.Message));
                executionResult = ex.Message;
                taskStatus = TaskStatus.Failed.ToString();
            }
            finally
            {
                // Completed always wins; otherwise a pending stop request turns the status into
                // Deleted.
                string status = taskStatus == TaskStatus.Completed.ToString() ? taskStatus : mustBeStopped ? TaskStatus.Deleted.ToString() : taskStatus;
                // Any recurring task not completed, including the too-early case, stays pending so
                // it is picked up again; one-time tasks never do.
                bool isRecurringTaskPending = !isOneTimeTaskExecution && taskStatus != TaskStatus.Completed.ToString();
                Evsano.Data.DataContext.System.UpdateRecurringTaskStatusById(this.CurrentTask.Id, status, executionResult, isAnyExceptionOccurhappen, isAnyExceptionOccurhappen, isRecurringTaskPending);
            }
        }

        #endregion
    }
}
