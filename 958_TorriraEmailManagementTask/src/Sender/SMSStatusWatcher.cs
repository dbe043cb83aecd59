/*
 * Each pass re-reads the status-refreshing tasks, starts each as an SMSStatusFetchingTask and
 * waits for it with Join before the next, so only one fetch runs at a time.
 */
using System;
using System.Threading;
using Evsano.Data;
using Torrira.Diagnostic;

namespace Torrira.EmailManagement.Task.Sender
{
    /// <summary>
    /// Polls the recurring tasks that refresh the delivery status of SMS distributions and runs
    /// each, one after the other, until mustBeStopped is set.
    /// </summary>
    public class SMSStatusWatcher : Torrira.EmailManagement.Task.Task
    {
        protected override void ExecuteTask()
        {
            while (true)
            {
                try
                {
                    foreach (var recurringTask in DataContext.System.GetDistributionsRespondantStatusRefreshingTasks())
                    {
                        if (mustBeStopped)
                        {
                            break;
                        }
                        var fetcher = new SMSStatusFetchingTask(recurringTask.ClientId, recurringTask);
                        // When Execute returns false there is nothing to join; a warning is logged
                        // and the pass moves on.
                        if (fetcher.Execute())
                        {
                            fetcher.Join();
                        }
                        else
                        {
                            Logger.Warning(recurringTask.Id, null, string.Format("Cannot execute SMS status task: {0}", recurringTask.Id));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error ends only the current pass; the loop carries on after the usual
                    // sleep.
                    Logger.Error(ex, "Could not get SMS status tasks. Error message: {0}", ex.Message);
                }
                finally
                {
                    EFDataManager.Current.ClearState();
                }

                // A stop set during the sleep is seen once the next pass has read the task list
                // and checked the flag.
                if (mustBeStopped)
                {
                    break;
                }
                Thread.Sleep(THREAD_SLEEP_TIME);
            }
        }
    }
}
