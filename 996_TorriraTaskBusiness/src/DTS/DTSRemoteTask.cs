/*
 * Base for remote DTS tasks that holds the shared configuration and adaptor, and gives each task
 * its own DTSTaskObserver titled with the task name.
 */
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor;
using System;

namespace Torrira.Task.Business.DTS
{
    [Serializable]
    public abstract class DTSRemoteTask : Task
    {
        #region Fields
        protected DTSTaskConfiguration config;
        protected IDTSTask task;
        #endregion

        #region Constructors
        public DTSRemoteTask(int clientId, int taskId, int projectId, string taskName, DTSTaskConfiguration config, TaskObserver taskObserver)
            : base(clientId, taskId, projectId, taskName, taskObserver)
        {
            // The configuration must not be null; it is stamped with this task's id before being
            // stored.
            config.TaskId = taskId;
            this.config = config;
            this.observer.DTSObserver = new DTSTaskObserver(taskName, this.config.UserId, projectId);
        }
        #endregion

        #region Properties
        public DTSTaskConfiguration Config { get { return this.config; } }
        #endregion
    }
}
