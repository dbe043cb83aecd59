/*
 * Base ITask implementation that derived tasks extend by overriding Name and Start. It stores the
 * identifiers and configuration the interface requires, and Stop sets a flag that the base Start
 * checks; the Serializable attribute lets instances be serialized.
 */
using System;

namespace Torrira.Task.BaseLib
{
    [Serializable]
    public class Task : ITask
    {
        protected bool haveToStop = false;
        protected int progress = 0;
        protected Exception lastException = null;
        private Guid taskId = Guid.Empty;

        public Task()
        {

        }

        public Guid Id
        {
            get { return taskId; }
            set { taskId = value; }
        }

        public Guid ReferenceTaskId { get; set; }
        public bool IsWebApi { get; set; }

        public string ConfigXML { get; set; }

        public string ProjectName { get; set; }

        public virtual string Name
        {
            get { return "Torrira.Task.BaseLib.Task"; }
        }

        /// <summary>
        /// Returns null and sets progress to TaskStatus.UserAborted (-99) if Stop was called first;
        /// otherwise the base has no work to do and throws NotImplementedException.
        /// </summary>
        public virtual object Start()
        {
            if (haveToStop)
            {
                progress = TaskStatus.UserAborted;
                return null;
            }
            else
                throw new NotImplementedException();
        }

        public virtual void Stop()
        {
            haveToStop = true;
        }

        public virtual int Progress
        {
            get { return progress; }
        }

        public virtual Exception LastException
        {
            get { return lastException; }
        }
    }
}
