using System;
using Torrira.DTS.Adaptor;
using Torrira.DTS.Configuration;
using Torrira.Task.BaseLib;

namespace Torrira.DTS
{
    /// <summary>
    /// Implements ITask. Abstarct class that needs to be the base class
    /// for various DTS tasks such as Import, Export and Other(Custom) tasks.
    /// </summary>     
    [Serializable]
    public abstract class DTSRemoteTask : ITask, ITaskInfo
    {
        /// <summary>
        /// Replaced by the supplied id in the constructor that takes one, so tasks created from the
        /// adaptor or queue share it.
        /// </summary>
        private Guid id = Guid.NewGuid();

        #region Constructors
        public DTSRemoteTask(Guid taskId, string _adaptorName, DTSTaskConfiguration _config, string _taskName, bool _isWebApi = false)
        {
            this.adaptorName = _adaptorName;
            this.config = _config;
            this.taskName = _taskName;
            this.id = taskId;
            this.ReferenceTaskId = taskId;
            this.IsWebApi = _isWebApi;

            // Both main constructors read UserId and ProjectId from the configuration, so a null
            // configuration throws here.
            this.taskObserver = new DTSTaskObserver(this.taskName, this.config.UserId, this.config.ProjectId);
           
            this.workingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        public DTSRemoteTask(string _adaptorName, DTSTaskConfiguration _config, string _taskName, bool _isWebApi = false)
        {
            this.adaptorName = _adaptorName;
            this.config = _config;
            this.taskName = _taskName;
            this.IsWebApi = _isWebApi;
            this.taskObserver = new DTSTaskObserver(this.taskName,this.config.UserId,this.config.ProjectId);
           
            this.workingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// This is requried for serialization to work over the remote interface
        /// </summary>
        public DTSRemoteTask()
        {
        }
        #endregion

        #region Properties       

        /// <summary>
        /// Name of the task. May not be unique
        /// </summary>
        /// <value></value>
        public virtual string Name
        {
            get
            {
                return this.taskName;
            }
        }

        /// <summary>
        /// UID of the task. must be unique in the system
        /// </summary>
        /// <value></value>
        public Guid Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }

        }

        /// <summary>
        /// Indicates the percentage of the work done at any given time
        /// </summary>
        /// <value></value>
        public virtual int Progress
        {
            get
            {
                // Reports -99 after an abort and -100 after a failure, so callers cannot treat
                // this as a plain 0-100 range.
                return (int)(this.taskObserver.ProgressPercentage);
            }
        }

        /// <summary>
        /// Carries the reference of the first produced exception. Any
        /// exception thrown by the task is stored in there.
        /// </summary>
        /// <value></value>
        public virtual Exception LastException
        {
            get
            {
                return taskObserver.Error;
            }
        }

        public DTSTaskConfiguration Config
        {
            get
            {
                return this.config;
            }
        }

        public string AdaptorName
        {
            get
            {
                return this.adaptorName;
            }
        }
        /// <summary>
        /// Is used to keep track of the referenceTaskId used to start the Remote Task in case of WebSimulation
        /// </summary>
        public Guid ReferenceTaskId { get; set; }

        /// <summary>
        /// IsWebApi
        /// </summary>
        public bool IsWebApi { get; set; }

        /// <summary>
        /// Config file for Websimulation 
        /// </summary>
        public string ConfigXML { get; set; }
        public string ProjectName { get; set; }

        #endregion

        #region Public methods

        protected abstract void ExecuteTask();
        #endregion

        protected string adaptorName;
        protected DTSTaskConfiguration config;
        protected DTSTaskObserver taskObserver;
        protected string taskName;
        protected string workingDirectory;

        protected virtual void CreateTask()
        {
            // Sets a process-wide adaptor folder on the factory, so tasks running at the same time
            // all share it; subclasses must call this before creating adaptors.
            DTSTaskFactory.WorkingDir = SystemConfiguration.GetAdaptorsDirectory(workingDirectory);
        }

        /// <summary>
        /// This method starts the task's execution. This method is a blocking
        /// call and will not return back untill there is some work to do.
        /// </summary>
        /// <returns>the task's CONFIGURATION object</returns>
        public virtual object Start()
        {
            try
            {
                // Any exception from creating or running the task is caught and stored on the
                // observer instead of reaching the caller, so callers check Success or
                // LastException.
                CreateTask();
                ExecuteTask();
            }
            catch (Exception e)
            {
                this.taskObserver.Success = false;
                this.taskObserver.Error = new DTSTaskException(e.Message, e);
            }

            // Abort outranks the success flag when setting the final progress: -99 aborted, 100
            // succeeded, -100 failed.
            if (this.taskObserver.Aborted)
            {
                taskObserver.ProgressPercentage = -99;
            }
            else
            {
                taskObserver.ProgressPercentage = this.taskObserver.Success ? 100 : -100;
            }
            // Returns the configuration, which ExecuteTask may have changed, such as the project
            // name and output file parameters.
            return config;

        }

        public virtual void Stop()
        {
            // Only flags the observer; running work stops when the adaptor or the export's timer
            // checks the abort flag.
            this.taskObserver.Abort();
            taskObserver.ProgressPercentage = -99;
        } // method Stop

    } // class DTSRemoteTask

} // namespace Torrira.DTS
