/*
 * Holds per-project counters for a survey: sample sizes, completions, usage, drop-outs, online and
 * mail counts, plus nullable rates and totals. The record sits one-to-one with a Survey, and
 * ProjectId doubles as the value that ties it to Survey.Id. Assigning Survey points that survey's
 * ProjectStatistic back at this record and copies the survey's Id into ProjectId. Setting a
 * ProjectId that differs from the attached survey's Id drops the survey reference. Only the
 * private _projectId field is serialized, so the id is restored without going through that check.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ProjectStatistic
    {
        public ProjectStatistic()
        {
        }
    
        /// <summary>
        /// Only a changed id is processed. For example, with Survey.Id 4, setting 5 clears Survey
        /// and then stores 5, while setting 4 again changes nothing.
        /// </summary>
        public virtual int ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                if (_projectId != value)
                {
                    if (Survey != null && Survey.Id != value)
                    {
                        // Clearing Survey runs FixupSurvey, which unlinks this statistic from the
                        // old survey only if that survey still points back at it.
                        Survey = null;
                    }
                    _projectId = value;
                }
            }
        }
        [DataMember]
        private int _projectId;
    
        [DataMember]
        public virtual int TotalSample { get; set; }
    
        [DataMember]
        public virtual int Objective { get; set; }
    
        [DataMember]
        public virtual int Completed { get; set; }
    
        [DataMember]
        public virtual int Used { get; set; }
    
        [DataMember]
        public virtual int Available { get; set; }
    
        [DataMember]
        public virtual int DropOut { get; set; }
    
        [DataMember]
        public virtual int Online { get; set; }
    
        [DataMember]
        public virtual int OnlinePeak { get; set; }
    
        [DataMember]
        public virtual int MailSent { get; set; }
    
        [DataMember]
        public virtual int MailBounced { get; set; }
    
        /// <summary>
        /// NeedsUpdate is a plain flag; nothing in this class sets or reads it.
        /// </summary>
        [DataMember]
        public virtual bool NeedsUpdate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> FreshSample { get; set; }
    
        [DataMember]
        public virtual Nullable<double> CompletionRate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> Todo { get; set; }
    
        [DataMember]
        public virtual Nullable<double> DropRate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> Unused { get; set; }
    
        [DataMember]
        public virtual int NonSimulatedCompleted { get; set; }
    
        [DataMember]
        public virtual int NonSimulatedUsed { get; set; }
    
        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                if (!ReferenceEquals(_survey, value))
                {
                    var previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }
        private Survey _survey;

        private void FixupSurvey(Survey previousValue)
        {
            // The ReferenceEquals check leaves the old survey alone if it has already been given a
            // different statistic, so a reassignment made elsewhere is not undone.
            if (previousValue != null && ReferenceEquals(previousValue.ProjectStatistic, this))
            {
                previousValue.ProjectStatistic = null;
            }
    
            if (Survey != null)
            {
                // This is set unconditionally, because the survey side is a single reference
                // rather than a collection, so there is no Contains test to make.
                Survey.ProjectStatistic = this;
                if (ProjectId != Survey.Id)
                {
                    // ProjectId is written through its setter, and since the value equals
                    // Survey.Id, the mismatch check there does not clear the survey just assigned.
                    ProjectId = Survey.Id;
                }
            }
        }
    }
}
