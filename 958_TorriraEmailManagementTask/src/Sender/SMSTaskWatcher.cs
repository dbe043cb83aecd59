/*
 * Runs as a long-lived dispatcher that polls for queued SMS tasks and starts one SMSSenderTask
 * worker per task, keeping at most MaxConcurrentTasks (default 10) in flight. Each pass first
 * prunes the worker list: finished workers are dropped, running ones are told to stop when their
 * distribution was deleted or the dispatcher itself is stopping, and any whose distribution left
 * the Running status stop being tracked. It then fills the free slots from GetReadyToExecuteTasks,
 * clears the data manager state, and sleeps THREAD_SLEEP_TIME before the next pass, until
 * mustBeStopped is set through InvokeOnStopTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using Evsano.API.Enums;
using Evsano.Data.Helpers;
using Torrira.Diagnostic;
using Evsano.Data;
using Evsano.Data.Converters;
using Evsano.Data.Respondent;
using Evsano.Framework.Configuration;
using Evsano.Model.ClientDatabase;
using Evsano.Model.EvsanoDatabase;
using QueuedTask = Evsano.Model.EvsanoDatabase.Task;
using Evsano.API.Services;

namespace Torrira.EmailManagement.Task.Sender
{
    public class SMSTaskWatcher : Torrira.EmailManagement.Task.Task
    {
        protected override void ExecuteTask()
        {
            // Instantiate senders
            List<SMSSenderTask> allWorkers = new List<SMSSenderTask>();

            // Max concurrent workers
            int maxWorkers = ((IConfiguration)ConfigManager.ApplicationConfig).GetInt("MaxConcurrentTasks", 10);

            // A stop request takes effect only after the current pass ends, and no further sleep
            // follows once the flag is seen.
            while (true)
            {
                IEnumerable<QueuedTask> waitingTasks = null;

                try
                {
                    #region end dead workers

                    if (allWorkers.Count > 0)
                    {
                        for (int i = 0; i < allWorkers.Count; i++)
                        {
                            SMSSenderTask w = allWorkers[i];
                            if (w != null)
                            {
                                if (!w.IsRunning)
                                {
                                    // Slots are nulled rather than removed so the index loop stays
                                    // valid; RemoveAll below compacts the list once.
                                    allWorkers[i] = null;
                                }
                                else
                                {
                                Evsano.Model.ClientDatabase.SMS_Distribution distribution = DataContext.Get(w.ClientId).Distribute.GetSMSDistribution(w.DistributionId);
                                // A running worker whose distribution can no longer be found is
                                // kept as is.
                                if (distribution != null)
                                {
                                    if (distribution.Status == (byte)TaskStatus.Deleted || this.mustBeStopped)
                                    {
                                        // Asks the worker to stop; the dispatcher does not wait
                                        // for it to finish.
                                        w.InvokeOnStopTask();
                                    }

                                    // If the distribution is no longer in the 'Running'
                                    // status then remove that worker from the list
                                    // as it is not valid anymore
                                    if (distribution.Status != (byte)TaskStatus.Running)
                                    {
                                        // Dropping it from the list frees its slot even if its
                                        // thread is still running.
                                        allWorkers[i] = null;
                                    }
                                    }
                                }
                            }
                        }
                        allWorkers.RemoveAll(t => t == null);
                    }

                    #endregion

                    // if maximum worker has not reached yet
                    if (allWorkers.Count < maxWorkers)
                    {
                        // Example: with 10 allowed and 7 tracked, at most 3 tasks are requested.
                        int workerLeft = maxWorkers - allWorkers.Count;

                        // get tasks (distribution for which task is not yet generated)
                        waitingTasks = DataContext.SystemTask.GetReadyToExecuteTasks(ServiceTaskType.SMS, workerLeft);

                        // there are some jobs
                        if (waitingTasks.Count() > 0)
                        {
                            #region create worker for each job

                            foreach (QueuedTask task in waitingTasks)
                            {
                                Evsano.Model.ClientDatabase.SMS_Distribution distribution = DataContext.Get(task.ClientId).Distribute.GetSMSDistribution(task.TaskId);
                                SMSSenderTask worker = null;

                                // Checked per task, so a stop request mid-batch leaves the
                                // remaining fetched tasks unstarted.
                                if (mustBeStopped)
                                {
                                    break;
                                }

                                try
                                {
                                    if (distribution == null)
                                    {
                                        Logger.Warning(task.TaskId, null, "Could not execute SMS invitation. SMS_Distribution does not exists");
                                        // A task without a distribution is marked Failed in its
                                        // client database instead of starting a worker.
                                        DataContext.Get(task.ClientId).Distribute.UpdateSMSDistributiontionStatus(task.TaskId, TaskStatus.Failed, message: "SMS Distribution does not exists");
                                    }
                                    else
                                    {
                                        worker = new SMSSenderTask(task, distribution);

                                        // Execute returning false means no worker started; the
                                        // task is only logged, not retried here.
                                        if (worker.Execute())
                                        {
                                            allWorkers.Add(worker);
                                        }
                                        else
                                        {
                                            Logger.Warning(task.TaskId, null, string.Format("Cannot execute SMS task: {0}", task.TaskId));
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error(distribution.Id, "Error SMS task - " + distribution.Name, ex, "Could not execute SMS invitation (name={0}). Error message: {1}", distribution.Name, ex.Message);
                                    // A failure creating or starting one worker marks only that
                                    // distribution Failed, and the loop moves on to the next task.
                                    DataContext.Get(task.ClientId).Distribute.UpdateSMSDistributiontionStatus(task.TaskId, TaskStatus.Failed, message: ex.Message);
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            Logger.Debug("No SMS job available to process.");
                        }
                    }
                    else
                    {
                        // When all slots are full, no tasks are fetched this pass; the monitoring
                        // call runs only on this branch.
                        Logger.Warning("Max number of concurrent SMS tasks reached {0}/{1}", allWorkers.Count, maxWorkers);
                        DataContext.SystemTask.UpdateServiceMonitoring("Torrira Email Server");
                    }
                }
                catch (Exception ex)
                {
                    // Swallowed so that one bad pass does not end the dispatcher loop.
                    Logger.Error(ex, "Could not get SMS invitation list. Error message: {0}", ex.Message);
                }
                finally
                {
                    // Clear the EF context
                    Evsano.Data.EFDataManager.Current.ClearState();
                }

                if (this.mustBeStopped)
                    break;
                else
                    Thread.Sleep(THREAD_SLEEP_TIME);

            }
        }
    }
}
