using System;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Follows one import or export run: the task reports its progress, success or error here and
    /// reads the abort request from it.
    /// </summary>
    [Serializable]
    public class DTSTaskObserver : IDTSTaskObserver
    {
        private readonly int userId;
        private readonly int projectId;
        private DateTime terminatedOn;
        private bool success;
        private bool aborted;
        private DTSTaskException error;
        private double progressPercentage;

        public DTSTaskObserver(string _title, int _userId, int _projectId)
        {
            Title = _title;
            CreatedOn = DateTime.Now;
            userId = _userId;
            projectId = _projectId;
        }

        public string Title { get; set; }
        public int UserId { get { return userId; } }
        public int ProjectId { get { return projectId; } }
        public DateTime CreatedOn { get; set; }

        public DateTime TerminatedOn
        {
            get { return terminatedOn; }
            set { terminatedOn = value; }
        }

        public bool Success
        {
            get { return success; }
            set { success = value; }
        }

        /// <summary>
        /// Active until the run is terminated or aborted.
        /// </summary>
        public bool Active
        {
            get { return !aborted && terminatedOn == default(DateTime); }
        }

        public DTSTaskException Error
        {
            get { return error; }
            set { error = value; }
        }

        public bool Aborted { get { return aborted; } }

        public double ProgressPercentage
        {
            get { return progressPercentage; }
            set { progressPercentage = value; }
        }

        /// <summary>
        /// Number of cases the run went through.
        /// </summary>
        public int CaseCount { get; set; }

        public void Abort()
        {
            aborted = true;
        }
    }
}
