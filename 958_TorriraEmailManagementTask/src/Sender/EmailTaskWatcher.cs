/*
 * Runs a polling loop that keeps up to a configured number of email-sending jobs active at once.
 * Each pass first prunes tracked jobs: those that have finished, or whose email invitation is no
 * longer "Running", are dropped, and stop is signalled when an invitation is "Stopped" or the
 * watcher itself is stopping. It then asks the system task store for enough ready email-queue
 * tasks to fill the free slots. For each task it builds an EmailSenderTask from the task, its
 * invitation and the invitation's first distribution, and tracks it only if Execute succeeds.
 * Entity state is cleared after every pass, and the loop sleeps between passes until mustBeStopped
 * is set.
 */
using Evsano.API.Enums;
using Evsano.API.Services;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Torrira.Diagnostic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Torrira.EmailManagement.Task.Sender
{
    public class EmailTaskWatcher : Task
    {
        protected override void ExecuteTask()
        {
            // Lives across all passes of the loop and holds only the jobs this watcher started and
            // still counts against the limit.
            List<EmailSenderTask> lstTasks = new List<EmailSenderTask>();
            // Falls back to 10 when the setting is absent; read once, so a changed setting takes
            // effect only when the loop restarts.
            int maxConcurrenttasks = ConfigManager.ApplicationConfig.GetInt("MaxConcurrentTasks", 10);

            while (true)
            {
                IEnumerable<Evsano.Model.EvsanoDatabase.Task> tasks = null;
                try
                {

                    if (lstTasks.Count > 0)
                    {
                        for (int i = 0; i < lstTasks.Count; i++)
                        {
                            EmailSenderTask emailTask = lstTasks[i];
                            if (emailTask != null)
                            {
                                //Check if still running
                                if (!emailTask.IsRunning)
                                {
                                    // Slots are set to null rather than removed so the indices of
                                    // the for loop stay valid; the nulls are swept out after the
                                    // loop.
                                    lstTasks[i] = null;
                                }
                                else
                                {
                                    //Check if job has been paused or completed
                                    var emailInvitatiion = DataContext.Get(emailTask.ClientId).Distribute.GetEmailInvitation(emailTask.InvitationId);
                                    if (emailInvitatiion != null)
                                    {
                                        // Stop is signalled here, but the slot is freed only by
                                        // the status check below, so a job stopped solely because
                                        // the watcher is stopping stays tracked while its
                                        // invitation still reads "Running".
                                        if (emailInvitatiion.Status == "Stopped" || mustBeStopped)
                                        {
                                            emailTask.InvokeOnStopTask();
                                        }

                                        if (emailInvitatiion.Status != "Running")
                                        {
                                            // Any status other than "Running", including
                                            // "Stopped", releases the slot.
                                            lstTasks[i] = null;
                                        }
                                    }
                                }
                            }
                        }

                        lstTasks.RemoveAll((t) => { return t == null; });
                    }

                    if (lstTasks.Count < maxConcurrenttasks)
                    {
                        // For example, with a limit of 10 and 7 jobs still tracked, this requests
                        // 3 tasks.
                        int numberOfTaskToBeGet = maxConcurrenttasks - lstTasks.Count;
                        tasks = DataContext.SystemTask.GetReadyToExecuteTasks(ServiceTaskType.EmailQueueTaskType, numberOfTaskToBeGet);
                        if (tasks.Count() > 0)
                        {
                            foreach (var task in tasks)
                            {
                                var info = DataContext.Get(task.ClientId).Distribute.GetEmailInvitation(task.TaskId);
                                EmailSenderTask exec = null;
                                // Checked per task so a stop request ends the batch early, after
                                // the invitation lookup above has already run.
                                if (mustBeStopped)
                                {
                                    break;
                                }

                                try
                                {
                                    if (info != null)
                                    {
                                        var distribution =  info.EmailDistributions.FirstOrDefault();

                                        // An invitation with no distributions still gets a job,
                                        // with distribution id 0 and no notification id.
                                        var distributionId = 0;
                                        int? emailNotifcationId = null;
                                        if (distribution != null)
                                        {
                                            distributionId = distribution.Id;
                                            emailNotifcationId = distribution.EmailNotificationId;
                                        }

                                        exec = new EmailSenderTask(task, info, distributionId, emailNotifcationId);
                                        // Only jobs that actually started take a slot; a false
                                        // result is just logged and leaves the invitation status
                                        // unchanged.
                                        if (exec.Execute())
                                        {
                                            lstTasks.Add(exec);
                                        }
                                        else
                                        {
                                            Logger.Warning(task.TaskId, null, string.Format("Cannot execute email task: {0}", task.TaskId));
                                        }
                                    }
                                    else
                                    {
                                        Logger.Warning(task.TaskId, null, "Could not execute email invitation. EmailInvitation does not exists");
                                        // A task whose invitation cannot be found is marked Failed
                                        // with the reason recorded.
                                        DataContext.Get(task.ClientId).Distribute.UpdateEmailInvitationStatus(task.TaskId, TaskStatus.Failed, "EmailInvitation does not exists");
                                    }
                                }
                                catch (Exception exTask)
                                {
                                    Logger.Error(info.Id, "Error email taks - " + info.Name, exTask, "Could not execute email invitation (name={0}). Error message: {1}", info.Name, exTask.Message);
                                    // This catch sits inside the foreach, so one failing task
                                    // marks only its own invitation Failed and the rest of the
                                    // batch continues.
                                    DataContext.Get(task.ClientId).Distribute.UpdateEmailInvitationStatus(task.TaskId, TaskStatus.Failed, exTask.Message);
                                }
                            }
                        }
                        else
                        {
                            Logger.Debug("No email job available to process.");
                        }
                    }
                    else
                    {
                        Logger.Warning("Max number of concurrent Email tasks reached {0}/{1}", lstTasks.Count, maxConcurrenttasks);
                        // Reaching the limit still updates monitoring for "Torrira Email Server",
                        // so a full queue shows as active, not idle.
                        DataContext.SystemTask.UpdateServiceMonitoring("Torrira Email Server");
                    }
                }
                catch (Exception ex)
                {
                    // Errors in fetching or pruning are logged and the loop carries on to the next
                    // pass.
                    Logger.Error(ex, "Could not get email invitation list. Error message: {0}", ex.Message);
                }
                finally
                {
                    // Sits in finally so the context state is cleared after every pass, whether it
                    // succeeded or threw.
                    EFDataManager.Current.ClearState();
                }

                // Checked after the pass, so a stop request still gets one final round of pruning
                // and stop signals.
                if (mustBeStopped)
                {
                    break;
                }

                // Waits between passes so the task store is polled at a fixed interval.
                Thread.Sleep(THREAD_SLEEP_TIME);
            }
        }
    }
}
