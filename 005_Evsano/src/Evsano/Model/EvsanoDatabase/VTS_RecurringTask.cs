/*
 * Serializable record of a recurring task, holding its client, survey and task ids, execution
 * status, timing and counters. It has no navigation properties or fixup: ClientId, SurveyId and
 * TaskId are plain ints that nothing here checks against other entities. Status, recurrence type
 * and message are free strings with no enforced set of values.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    public class VTS_RecurringTask
    {
        #region Primitive Properties
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int ClientId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int SurveyId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int TaskId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string TaskApplication
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string CurrentScheduleExecutionStatus
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDatetime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastExecutionDatetime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string RecurrenceType
        {
            get;
            set;
        }
    
        /// <summary>
        /// Nullable, so null stays distinct from false and readers must handle a missing value.
        /// </summary>
        [DataMember]
        public virtual Nullable<bool> ExecuteOnNextSchedule
        {
            get;
            set;
        }
    
        /// <summary>
        /// Null as well as zero can appear, and nothing here increments the count.
        /// </summary>
        [DataMember]
        public virtual Nullable<int> TotalExecutionCount
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Message
        {
            get;
            set;
        }

        #endregion
    }
}
