/*
 * Represents a file attached to a Task and keeps its TaskId, its VTS_Task reference and the task's
 * VTS_TaskFile collection consistent. Setting VTS_Task moves the file between task collections and
 * copies the task's Id. Setting TaskId to a different Id drops the reference.
 */
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class TaskFile
    {
        [DataMember]
        private int _taskId;
    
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
        /// A new key that differs from the linked task's Id drops the link first. With VTS_Task.Id
        /// 5, setting 7 clears VTS_Task, which removes the file from task 5's list, and then stores
        /// 7.
        /// </summary>
        public virtual int TaskId
        {
            get {
                return _taskId;
            }
            set {
                if (_taskId != value)
                {
                    if (VTS_Task != null && VTS_Task.Id != value)
                    {
                        VTS_Task = null;
                    }
                    _taskId = value;
                }
            }
        }
    
        private Task _vTS_Task;
    
        public virtual Task VTS_Task
        {
            get {
                return _vTS_Task;
            }
            set {
                if (!ReferenceEquals(_vTS_Task, value))
                {
                    var previousValue = _vTS_Task;
                    _vTS_Task = value;
                    FixupVTS_Task(previousValue);
                }
            }
        }

        /// <summary>
        /// Removes the file from the previous task's list, then adds it to the new one and aligns
        /// TaskId. The Contains checks stop this method and Task's collection handler from
        /// re-entering each other.
        /// </summary>
        private void FixupVTS_Task(Task previousValue)
        {
            if (previousValue != null && previousValue.VTS_TaskFile.Contains(this))
            {
                previousValue.VTS_TaskFile.Remove(this);
            }
    
            if (VTS_Task != null)
            {
                if (!VTS_Task.VTS_TaskFile.Contains(this))
                {
                    VTS_Task.VTS_TaskFile.Add(this);
                }
                if (TaskId != VTS_Task.Id)
                {
                    TaskId = VTS_Task.Id;
                }
            }
        }
    }
}
