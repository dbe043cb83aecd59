/*
 * Runs the task server's background work on five dedicated threads. One thread takes ready
 * main-queue tasks, up to a configured limit of concurrent tasks, and starts them. A second thread
 * tracks their TaskObserver objects and writes progress to the database. A third deletes old temp
 * files, a fourth starts pending system tasks on the thread pool, and a fifth cancels or drops
 * those system tasks according to their stored status. StartServer must be called before
 * StopServer. Stopping works through the shared IsStopped flag: each loop checks it after a pass
 * and exits, and StopServer joins every thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Torrira.Task.Business;
using Torrira.Diagnostic;

namespace Torrira.Task.ServerSrv
{
    public class TaskServerEngine
    {
        private Thread taskRunner;
        private Thread taskWatcher;
        private Thread taskCleaner;

        private Thread systemTaskRunner;
        private Thread systemTaskWatcher;

        /// <summary>
        /// Pause of 20 s between polling rounds, and the watchers' pause when nothing is being
        /// tracked.
        /// </summary>
        protected const int THREAD_SLEEP_TIME = 20000;
        /// <summary>
        /// Shorter 5 s pause the watchers use while they have tasks to track.
        /// </summary>
        protected const int THREAD_SLEEP_REFRESH_STATUS_TIME = 5000;
        /// <summary>
        /// 300 s between temp-folder cleanups; the sleep is taken in 1 s slices.
        /// </summary>
        protected const int THREAD_MAX_SLEEP_TIME = 300000;

        private bool isStopped;
        /// <summary>
        /// Cancellation handles for running system tasks. ExecuteSystemTaskRunner adds entries and
        /// ExecuteSystemTaskWatcher cancels or removes them.
        /// </summary>
        private List<ExecutingSystemTask> executingSystemTasks;

        internal TaskServerEngine()
        {
            executingSystemTasks = new List<ExecutingSystemTask>();
        }

        #region List<TaskObserver> TaskWatchList
        /// <summary>
        /// The lock is held only while the reference is read. ExecuteTaskWatcher takes lockObject
        /// itself for the whole of each pass, and since Monitor locks are reentrant, its nested
        /// calls here do not block.
        /// </summary>
        protected List<TaskObserver> TaskWatchList
        {
            get
            {
                lock (lockObject)
                {
                    return taskWatchList;
                }
            }
        }
        /// <summary>
        /// Shared by the watch list accessor, the IsStopped flag and the task watcher's pass. While
        /// the watcher holds it, the runner's reads of the list and of IsStopped wait.
        /// </summary>
        protected object lockObject = new object();
        private List<TaskObserver> taskWatchList = new List<TaskObserver>();
        #endregion

        #region Stop server
        private bool IsStopped
        {
            get
            {
                lock (lockObject)
                {
                    return isStopped;
                }
            }
            set
            {
                lock (lockObject)
                {
                    isStopped = value;
                }
            }
        }
        #endregion

        #region  StartServer()
        /// <summary>
        /// New Thread objects are foreground threads by default, so the process stays alive until
        /// all five loops have exited.
        /// </summary>
        internal void StartServer()
        {
            taskRunner = new Thread(ExecuteTaskRunner);
            taskRunner.Start();

            taskWatcher = new Thread(ExecuteTaskWatcher);
            taskWatcher.Start();

            taskCleaner = new Thread(CleanUpTempFiles);
            taskCleaner.Start();

            systemTaskRunner = new Thread(ExecuteSystemTaskRunner);
            systemTaskRunner.Start();

            systemTaskWatcher = new Thread(ExecuteSystemTaskWatcher);
            systemTaskWatcher.Start();
        }
        #endregion

        #region StopServer()
        /// <summary>
        /// Sets the flag first, then joins each thread in turn. It returns only when every loop has
        /// seen the flag. That can take up to a full 20 s sleep, and the system task watcher also
        /// waits until its list of executing system tasks is empty.
        /// </summary>
        internal void StopServer()
        {
            IsStopped = true;
            if (taskRunner != null) { taskRunner.Join(); }
            if (taskWatcher != null) { taskWatcher.Join(); }

            if (taskCleaner != null) { taskCleaner.Join(); }

            if (systemTaskRunner != null) { systemTaskRunner.Join(); }
            if (systemTaskWatcher != null) { systemTaskWatcher.Join(); }
        }
        #endregion

        #region ExecuteTaskRunner()
        private void ExecuteTaskRunner()
        {
            // Limit on concurrently watched tasks, with 10 passed as the fallback value.
            int maxTasks = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetInt("MaxConcurrentTasks", 10);

            //Reset all tasks that were running when the server was shut down
            try
            {
                Logger.Info("Resetting running tasks");
                // Done once before polling starts, so tasks left in a running state by a previous
                // run can be picked up again. A failure is logged and polling still starts.
                Evsano.Data.DataContext.SystemTask.ResetRunningTasks();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            while (true)
            {
                // Resets the thread principal to an identity built from zeros at the start of each
                // round, so the per-client principal set inside the loop does not carry into the
                // next round's queries.
                Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new Evsano.Framework.Security.AuthenticatedIdentity(0, 0, string.Empty, System.TimeZoneInfo.Local), null);

                if (TaskWatchList.Count < maxTasks)
                {
                    try
                    {
                        // Requests only as many tasks as there are free slots; for example, with a
                        // limit of 10 and 7 observers watched, 3 are fetched.
                        int numOfTasksToExecute = maxTasks - TaskWatchList.Count;

                        var nextTasks = Evsano.Data.DataContext.SystemTask.GetReadyToExecuteTasks(Evsano.API.Services.ServiceTaskType.MainQueueTaskType, numOfTasksToExecute);

                        foreach (var trackingTask in nextTasks)
                        {
                            Evsano.Model.ClientDatabase.Task task = null;
                            // Each task is loaded and run under a principal carrying its own
                            // client id.
                            Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new Evsano.Framework.Security.AuthenticatedIdentity(trackingTask.ClientId, 0, string.Empty, System.TimeZoneInfo.Local), null);

                            try
                            {
                                task = Evsano.Data.DataContext.SystemTask.GetTaskInClientDb(trackingTask.TaskId, trackingTask.ClientId);
                                // Enum.Parse throws if ApplicationName names no TaskApplication
                                // member. The catch below then logs the error and marks the
                                // tracking task Failed.
                                Evsano.API.Enums.TaskApplication taskApp = (Evsano.API.Enums.TaskApplication)Enum.Parse(typeof(Evsano.API.Enums.TaskApplication), task.ApplicationName);

                                Console.WriteLine(string.Format("Executing task {0} (Id={1}) for client {2} on survey {3}", task.Name, task.Id, trackingTask.ClientId, task.ProjectId));

                                TaskObserver taskObserver = new TaskObserver(trackingTask.ClientId, task.Id, task.EmailNotificationId);
                                // A null result means no runnable task was created. The branches
                                // below then fail the task or reschedule it; if Reschedule is set
                                // but there is no ScheduleDefinition, nothing is written.
                                ITask taskInstance = Torrira.Task.Business.TaskFactory.CreateTask(task, taskApp, taskObserver, trackingTask.ClientId);

                                if (taskInstance != null)
                                {
                                    // Added to the watch list before Start, so the watcher can
                                    // track progress from the task's first step.
                                    TaskWatchList.Add(taskObserver);
                                    Logger.Info("Starting task thread", task.Id, task.Name);
                                    taskInstance.Start();
                                }
                                else if (!task.Reschedule)
                                {
                                    Logger.Warning("Task was not created and will not be rescheduled.", task.Id, task.Name);
                                    Evsano.Data.DataContext.Get(trackingTask.ClientId).Task.UpdateTask(task.Id, 0, taskApp,
                                        Evsano.API.Enums.TaskStatus.Failed, null, string.Format("Cannot execute task Id={0} Name={1}", task.Id, task.Name), true);
                                }
                                else if (task.Reschedule && task.ScheduleDefinition != null)
                                {
                                    System.TimeZoneInfo taskTimeZone = Torrira.Task.Business.Task.GetTaskTimeZoneInfo(task, taskObserver);
                                    // The stored time is tagged as UTC without shifting its value,
                                    // so the next occurrence is computed from a UTC time in the
                                    // task's time zone.
                                    DateTime? scheduleDateTime = task.ScheduleDateTime == null ? task.ScheduleDateTime : DateTime.SpecifyKind(task.ScheduleDateTime.Value, DateTimeKind.Utc);
                                    DateTime? nextTaskExecution = Evsano.Data.Schedule.ScheduleHelper.FindNextOccurence(task.ScheduleDefinition, scheduleDateTime, taskTimeZone);

                                    Logger.Info(string.Format("ExecuteTaskRunner: Rescheduling task {0} to {1} (UTC). User TimeZone:{2}. Task was not created.",
                                        task.Name, nextTaskExecution, taskTimeZone == null ? "None" : taskTimeZone.StandardName), task.Id, task.Name);
                                    Evsano.Data.DataContext.Current.Task.UpdateTask(task.Id, 0, taskApp, Evsano.API.Enums.TaskStatus.Scheduled, nextTaskExecution, string.Empty, true,
                                        Evsano.API.Enums.ScheduleType.Recurring);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(trackingTask.TaskId, null, ex, null);

                                Evsano.Data.DataContext.SystemTask.UpdateTrackingTask(trackingTask.TaskId, trackingTask.ClientId, (Evsano.API.Enums.TaskApplication)trackingTask.TaskApplication,
                                    Evsano.API.Enums.TaskStatus.Failed, null, null, null);
                            }

                            // Leaves the batch after the current task once a stop is requested;
                            // the check after the batch then ends the thread.
                            if (IsStopped) { break; }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Torrira.Diagnostic.Logger.Error(ex, "Could not get the next available task. Error message: {0}", ex.Message);
                    }
                    finally
                    {
                        // Runs after every round that queried the database, whether the round
                        // succeeded or threw.
                        Evsano.Data.EFDataManager.Current.ClearState();
                    }
                }
                else
                {
                    // All slots are taken, so no tasks are fetched this round; only the service
                    // monitoring record is updated.
                    Logger.Warning("Max number of concurrent tasks reached {0}/{1}", TaskWatchList.Count, maxTasks);
                    //Slow task is updating services monitor in sys db
                    Evsano.Data.DataContext.SystemTask.UpdateServiceMonitoring("Torrira Task Server");
                }
                if (IsStopped) { break; }
                // Stop is noticed only between rounds, so StopServer's Join on this thread can
                // wait up to this 20 s sleep.
                Thread.Sleep(THREAD_SLEEP_TIME);
            }
        }
        #endregion

        #region ExecuteTaskWatcher()
        private void ExecuteTaskWatcher()
        {
            // -1 means the list has not been counted yet. That value neither ends the loop nor
            // selects the short sleep, so the thread keeps polling if the first pass throws before
            // counting.
            int numOfTasks = -1;
            while (true)
            {
                lock (lockObject)
                {
                    try
                    {
                        if (TaskWatchList.Count > 0)
                        {
                            // On stop, observers are marked Completed and the list is emptied.
                            // That sets the count to 0, so the loop exits after this pass.
                            if (IsStopped)
                            {
                                foreach (TaskObserver taskObserver in TaskWatchList)
                                {
                                    if (taskObserver.Status != Evsano.API.Enums.TaskStatus.Completed || taskObserver.Status != Evsano.API.Enums.TaskStatus.Failed || taskObserver.Status != Evsano.API.Enums.TaskStatus.Stopped)
                                    {
                                        taskObserver.Status = Evsano.API.Enums.TaskStatus.Completed;
                                    }
                                }
                                TaskWatchList.Clear();
                            }
                            else
                            {
                                // Manual index loop because items are removed while iterating.
                                // Decrementing i after Remove keeps the element that shifted into
                                // the same slot from being skipped: removing index 2 of 4 moves
                                // the old index 3 to 2.
                                for (int i = 0; i < TaskWatchList.Count; i++)
                                {
                                    TaskObserver taskObserver = TaskWatchList[i];
                                    if (taskObserver.Status == Evsano.API.Enums.TaskStatus.Completed ||
                                        taskObserver.Status == Evsano.API.Enums.TaskStatus.Failed ||
                                        taskObserver.Status == Evsano.API.Enums.TaskStatus.Stopped)
                                    {
                                        TaskWatchList.Remove(taskObserver);
                                        i--;
                                    }
                                    else
                                    {
                                        // A Completed status written to the client database for a
                                        // task still running here counts as a stop. The observer
                                        // is closed and dropped instead of having its progress
                                        // written.
                                        if (Evsano.Data.DataContext.SystemTask.GetTaskStatusInClientDb(taskObserver.TaskId, taskObserver.ClientId) == Evsano.API.Enums.TaskStatus.Completed)
                                        {
                                            taskObserver.Status = Evsano.API.Enums.TaskStatus.Completed;
                                            TaskWatchList.Remove(taskObserver);
                                            i--;
                                            Logger.Info("Task was stopped", taskObserver.TaskId, "Task stopped");
                                        }
                                        else
                                        {
                                            // Copies the observer's in-memory progress and message
                                            // into the database on every 5 s pass while the task
                                            // runs.
                                            Evsano.Data.DataContext.SystemTask.UpdateTaskProgress(taskObserver.TaskId, taskObserver.ClientId, taskObserver.Progress, taskObserver.Message);
                                        }
                                        Evsano.Data.EFDataManager.Current.ClearState();
                                    }
                                }
                            }
                        }
                        numOfTasks = TaskWatchList.Count;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                // Exits only when a stop was requested and no tracked tasks remain; otherwise it
                // sleeps 5 s while tasks are tracked and 20 s when idle.
                if (IsStopped && numOfTasks == 0) { break; }
                if (numOfTasks > 0) { Thread.Sleep(THREAD_SLEEP_REFRESH_STATUS_TIME); }
                else { Thread.Sleep(THREAD_SLEEP_TIME); }
            }
        }
        #endregion

        #region CleanUpTempFiles()
        private void CleanUpTempFiles()
        {
            while (true)
            {
                try
                {
                    DirectoryInfo tempDirInfo = new DirectoryInfo(Torrira.Task.Business.TaskFactory.TempFolder);
                    FileInfo[] files = tempDirInfo.GetFiles("*.*");
                    foreach (FileInfo fileInfo in files)
                    {
                        // Deletes files not accessed for more than 24 hours, measured against
                        // local time. A file last read 25 h ago is removed; one read 23 h ago
                        // stays until a later pass.
                        if (fileInfo.LastAccessTime < DateTime.Now.Subtract(new TimeSpan(24, 0, 0)))
                        {
                            fileInfo.Delete();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Torrira.Diagnostic.Logger.Error(ex, "Could not clean up temp file task. Error message: {0}", ex.Message);
                }

                if (IsStopped) { break; }

                // Sleep for 300 sec each 1 sec to make it able to save earlier if server is closed.
                for (int i = 0; i < THREAD_MAX_SLEEP_TIME / 1000; i++)
                {
                    // Checking the flag every second lets StopServer's Join on this thread return
                    // within about 1 s instead of up to 300 s.
                    Thread.Sleep(1000);
                    if (IsStopped) { return; }
                }
            }
        }
        #endregion

        #region ExecuteSystemTaskRunner()
        private void ExecuteSystemTaskRunner()
        {
            // Resets system tasks left running by an earlier run before polling starts.
            Evsano.Data.DataContext.SystemTask.ResetRunningSystemTasks();

            while (true)
            {
                try
                {
                    var tasksList = Evsano.Data.DataContext.SystemTask.GetPendingSystemTasks();

                    foreach (var taskData in tasksList)
                    {
                        string name = ((Evsano.API.Enums.SystemTaskType)taskData.Type).ToString();
                        Console.WriteLine(string.Format("Executing system task (Id={0}) {1} ", taskData.Id, name));
                        var task = Torrira.Task.Business.TaskFactory.CreateSystemTask(taskData, (Evsano.API.Enums.SystemTaskType)taskData.Type);

                        if (task != null)
                        {
                            // Each started system task gets its own source, stored below so the
                            // watcher can cancel that task alone.
                            var cts = new CancellationTokenSource();

                            // The token goes to both StartNew and the task's Start. If it is
                            // cancelled before the delegate is scheduled, Start never runs; after
                            // that, stopping depends on Start observing the token.
                            System.Threading.Tasks.Task taskRunnerTask = System.Threading.Tasks.Task.Factory.StartNew(() => task.Start(cts.Token), cts.Token);

                            executingSystemTasks.Add(new ExecutingSystemTask()
                            {
                                Id = taskData.Id,
                                Token = cts
                            });

                            // Next run is computed when the task starts, not when it ends:
                            // Frequence 60 at 10:15 UTC gives 11:15 UTC. EmptyRecycleBinSurveys
                            // instead runs at the next UTC midnight.
                            DateTime nextExecutionDateTime = DateTime.UtcNow.AddMinutes(taskData.Frequence);
                            if (task.GetType() == typeof(EmptyRecycleBinSurveys))
                                nextExecutionDateTime = DateTime.UtcNow.Date.AddDays(1);

                            // The continuation runs whether the task finished, faulted or was
                            // cancelled, so the task is always rescheduled with the time fixed
                            // above.
                            taskRunnerTask.ContinueWith((t) => SystemTaskCompleted(taskData.Id, nextExecutionDateTime));

                            Logger.Trace("System Task", taskData.Id, string.Format("Starting Task {0}", ((Evsano.API.Enums.SystemTaskType)taskData.Type).ToString()));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Could not get the next available task. Error message: {0}", ex.Message);
                }
                finally
                {
                    Evsano.Data.EFDataManager.Current.ClearState();
                }

                if (IsStopped) { break; }
                Thread.Sleep(THREAD_SLEEP_TIME);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread after a system task ends. It stores the precomputed next
        /// run time and clears the state held by the application state provider's context.
        /// </summary>
        private void SystemTaskCompleted(int taskId, DateTime nextExecutionDateTime)
        {
            Evsano.Data.DataContext.SystemTask.RescheduleSystemTask(taskId, nextExecutionDateTime);
            Logger.Trace("System Task", taskId, "Task completed");
            Evsano.Framework.ApplicationStateProvider.Context.ClearState();
        }

        private void ExecuteSystemTaskWatcher()
        {
            while (true)
            {
                try
                {
                    // Iterates a snapshot so entries can be removed from the live list inside the
                    // loop.
                    var tasksInExecution = executingSystemTasks.ToArray();

                    foreach (var taskBeingWatchd in tasksInExecution)
                    {
                        var task = Evsano.Data.DataContext.SystemTask.GetSystemTask(taskBeingWatchd.Id);
                        // The stored status number is read as a TPL TaskStatus. A task no longer
                        // found in the database is treated as Canceled.
                        System.Threading.Tasks.TaskStatus status = task != null ? (System.Threading.Tasks.TaskStatus)task.Status : System.Threading.Tasks.TaskStatus.Canceled;

                        //Abort
                        if (task == null || status == System.Threading.Tasks.TaskStatus.Canceled)
                        {
                            // Signals the token given to the running task, which must observe it
                            // to stop.
                            taskBeingWatchd.Token.Cancel();
                        }

                        //Remove completed or cancelled task
                        else if (status != System.Threading.Tasks.TaskStatus.Running)
                        {
                            // Any status other than Running or Canceled, such as RanToCompletion
                            // or Faulted, drops the entry from tracking.
                            executingSystemTasks.Remove(taskBeingWatchd);
                        }
                    }

                    // Exits only after a stop request once no system tasks remain tracked, which
                    // holds up StopServer's Join until then.
                    if (IsStopped && executingSystemTasks.Count == 0)
                        break;

                    if (executingSystemTasks.Count > 0) { Thread.Sleep(THREAD_SLEEP_REFRESH_STATUS_TIME); }
                    else { Thread.Sleep(THREAD_SLEEP_TIME); }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                finally
                {
                    Evsano.Data.EFDataManager.Current.ClearState();
                }

            }
        }
        #endregion
    }
}
