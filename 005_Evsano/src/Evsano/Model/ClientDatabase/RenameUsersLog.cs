/*
 * Records one row of a user-rename run: the optional user id, the old and new names, a status
 * byte, an error message and a date. Each row is owned by a Task through TaskId. Assigning
 * VTS_Task moves this log from the old task's RenameUsersLogs to the new task's and copies the
 * task's Id into TaskId. Setting TaskId to an id that differs from the attached task's Id detaches
 * that task.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class RenameUsersLog
    {
        public RenameUsersLog()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        /// <summary>
        /// This backing field is the serialized member, so deserialization restores the id
        /// directly, without the setter's comparison against VTS_Task.
        /// </summary>
        [DataMember]
        private int _taskId;
    
        [DataMember]
        public virtual Nullable<int> UserId { get; set; }
    
        [DataMember]
        public virtual string OldUserName { get; set; }
    
        [DataMember]
        public virtual string NewUserName { get; set; }
    
        [DataMember]
        public virtual byte Status { get; set; }
    
        [DataMember]
        public virtual string ErrorMessage { get; set; }
    
        [DataMember]
        public virtual System.DateTime Date { get; set; }
    
        public virtual Task VTS_Task
        {
            get
            {
                return _vTS_Task;
            }
            set
            {
                if (!ReferenceEquals(_vTS_Task, value))
                {
                    var previousValue = _vTS_Task;
                    _vTS_Task = value;
                    FixupVTS_Task(previousValue);
                }
            }
        }
        private Task _vTS_Task;
    
        public virtual int TaskId
        {
            get
            {
                return _taskId;
            }
            set
            {
                // For example, with VTS_Task.Id 3, assigning 8 sets VTS_Task to null, which runs
                // FixupVTS_Task and removes this log from task 3's list, and then 8 is stored.
                // Assigning 3 again while a task is attached changes nothing.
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

        private void FixupVTS_Task(Task previousValue)
        {
            // The Contains test keeps the removal from failing or repeating when the old task has
            // already dropped this log.
            if (previousValue != null && previousValue.RenameUsersLogs.Contains(this))
            {
                previousValue.RenameUsersLogs.Remove(this);
            }
    
            // Detaching, by setting VTS_Task to null, stops after the removal, so TaskId keeps its
            // previous value.
            if (VTS_Task != null)
            {
                if (!VTS_Task.RenameUsersLogs.Contains(this))
                {
                    VTS_Task.RenameUsersLogs.Add(this);
                }
                if (TaskId != VTS_Task.Id)
                {
                    // This is written through the TaskId setter, and since it equals VTS_Task.Id,
                    // the task just assigned stays attached.
                    TaskId = VTS_Task.Id;
                }
            }
        }
    }
}
