/*
 * Holds the status, message, progress and identifiers of one running task behind a single lock, so
 * threads can read and update them concurrently. When a DTS observer is attached, Status, Message
 * and Progress are derived from it. Reads translate its Success, Error and Aborted flags, and
 * setting Status to Stopped aborts it. Without an observer, the stored fields are returned as set.
 */
using System;
using Evsano.Data;
using Evsano.API.Enums;
using Torrira.Business.DataProcessing;

namespace Torrira.Task.Business
{
    public class TaskObserver
    {
        protected int clientId = -1;
        protected int taskId = -1;
        protected int emailNotificationId = -1;
        protected double progress;
        protected TaskStatus status;
        protected string statusMessage;
        protected DateTime? executionStartDateTime;
        protected DateTime? executionEndDateTime;
        /// <summary>
        /// One lock guards every locked property here. The execution times, FileName and FileSize
        /// are read and written without it.
        /// </summary>
        protected object lockObject = new object();
        DTSTaskObserver dtsOserver;

        public TaskStatus Status
        {
            get
            {
                lock (lockObject)
                {
                    //check if task involves dts to update status from dts
                    if (dtsOserver != null && status != TaskStatus.Stopped)
                    {
                        if (dtsOserver.Success)
                        {
                            status = TaskStatus.Completed;
                        }
                        else if (dtsOserver.Error != null && !dtsOserver.Success)
                        {
                            status = TaskStatus.Failed;
                        }
                        else if (dtsOserver.Aborted)
                        {
                            status = TaskStatus.Stopped;
                        }
                    }

                    return status;
                }
            }
            set
            {
                lock (lockObject)
                {
                    status = value;

                    // Setting Stopped while a DTS observer is attached forwards the abort to it.
                    if (dtsOserver != null && status == TaskStatus.Stopped)
                    {
                        dtsOserver.Abort();
                    }
                }
            }
        }

        public string Message
        {
            get
            {
                lock (lockObject)
                {
                    // A DTS error message takes precedence over any stored message. The default
                    // success or abort texts appear only when no message was stored.
                    if (dtsOserver != null)
                    {
                        if (dtsOserver.Error != null)
                        {
                            return dtsOserver.Error.Message;
                        }
                        else if ((statusMessage == null || statusMessage == string.Empty))
                        {
                            if (dtsOserver.Success)
                            {
                                return "Task completed successully.";
                            }
                            else if (dtsOserver.Aborted)
                            {
                                return "Task was aborted.";
                            }
                        }
                    }
                    return statusMessage;
                }
            }
            set
            {
                lock (lockObject)
                {
                    statusMessage = value;
                }
            }
        }

        public double Progress
        {
            get
            {
                lock (lockObject)
                {
                    // Reads and writes go to the DTS observer when one is attached, so the local
                    // field holds only values set while none was attached.
                    if (dtsOserver != null)
                    {
                        return dtsOserver.ProgressPercentage;
                    }
                    return progress;
                }
            }
            set
            {
                lock (lockObject)
                {
                    if (dtsOserver != null)
                    {
                        dtsOserver.ProgressPercentage = value;
                    }
                    else
                    {
                        progress = value;
                    }
                }
            }
        }

        public int ClientId
        {
            get
            {
                lock (lockObject)
                {
                    return clientId;
                }
            }
        }

        public int TaskId
        {
            get
            {
                lock (lockObject)
                {
                    return taskId;
                }
            }
        }

        public int EmailNotificationId
        {
            get
            {
                lock (lockObject)
                {
                    return emailNotificationId;
                }
            }
        }

        public DTSTaskObserver DTSObserver
        {
            get
            {
                lock (lockObject)
                {
                    return dtsOserver;
                }
            }
            set
            {
                lock (lockObject)
                {
                    dtsOserver = value;
                }
            }
        }

        public DateTime? ExecutionStartDateTime
        {
            get { return executionStartDateTime; }
            set { executionStartDateTime = value; }
        }


        public DateTime? ExecutionEndDateTime
        {
            get { return executionEndDateTime; }
            set { executionEndDateTime = value; }
        }

        public string FileName { get; set; }

        public decimal FileSize { get; set; }

        public TaskObserver(int clientId, int taskId, int? emailNotificationId = null)
        {
            this.clientId = clientId;
            this.taskId = taskId;
            // A missing email notification id becomes -1. TaskFactory sends mail only for ids
            // above zero.
            this.emailNotificationId = (emailNotificationId.HasValue) ? emailNotificationId.Value : -1;
            status = TaskStatus.New;
            statusMessage = string.Empty;
        }
    }
}
