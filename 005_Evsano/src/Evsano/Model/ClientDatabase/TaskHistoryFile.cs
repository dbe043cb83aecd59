/*
 * Holds one file belonging to a TaskHistory entry. It keeps TaskHistoryId, the VTS_TaskHistory
 * reference and the parent's VTS_TaskHistoryFile collection in agreement, following the same
 * pattern as TaskFile and Task. The reference setter drives the collection updates and copies the
 * key, while the key setter only ever clears the reference.
 */
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class TaskHistoryFile
    {
        [DataMember]
        private int _taskHistoryId;
    
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Type { get; set; }
        [DataMember]
        public virtual byte[] Data { get; set; }
        [DataMember]
        public virtual int? Size { get; set; }
    
        /// <summary>
        /// Example: linked to entry 12, setting 12 does nothing. Setting 15 clears VTS_TaskHistory,
        /// which removes this file from entry 12's list, and then stores 15.
        /// </summary>
        public virtual int TaskHistoryId
        {
            get {
                return _taskHistoryId;
            }
            set {
                if (_taskHistoryId != value)
                {
                    if (VTS_TaskHistory != null && VTS_TaskHistory.Id != value)
                    {
                        VTS_TaskHistory = null;
                    }
                    _taskHistoryId = value;
                }
            }
        }
    
        private TaskHistory _vTS_TaskHistory;
    
        public virtual TaskHistory VTS_TaskHistory
        {
            get {
                return _vTS_TaskHistory;
            }
            set {
                if (!ReferenceEquals(_vTS_TaskHistory, value))
                {
                    var previousValue = _vTS_TaskHistory;
                    _vTS_TaskHistory = value;
                    FixupVTS_TaskHistory(previousValue);
                }
            }
        }

        /// <summary>
        /// Runs only after the reference has changed. The Contains tests keep it from adding a
        /// duplicate when the parent's collection handler has already placed this file.
        /// </summary>
        private void FixupVTS_TaskHistory(TaskHistory previousValue)
        {
            if (previousValue != null && previousValue.VTS_TaskHistoryFile.Contains(this))
            {
                previousValue.VTS_TaskHistoryFile.Remove(this);
            }
    
            if (VTS_TaskHistory != null)
            {
                if (!VTS_TaskHistory.VTS_TaskHistoryFile.Contains(this))
                {
                    VTS_TaskHistory.VTS_TaskHistoryFile.Add(this);
                }
                if (TaskHistoryId != VTS_TaskHistory.Id)
                {
                    TaskHistoryId = VTS_TaskHistory.Id;
                }
            }
        }
    }
}
