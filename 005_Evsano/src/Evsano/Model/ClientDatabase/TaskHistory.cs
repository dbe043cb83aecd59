/*
 * Records one execution of a Task and sits in the middle of a two-level parent link. It tracks its
 * own parent task through TaskId and VTS_Task, and it owns a VTS_TaskHistoryFile collection of
 * files. Setting VTS_Task moves the entry between tasks' VTS_TaskHistory lists. Adding or removing
 * files in its own collection sets or clears their VTS_TaskHistory. Both directions rely on
 * Contains and ReferenceEquals checks to stop once the two sides agree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class TaskHistory
    {
        /// <summary>
        /// Only the key is serialized. VTS_Task is not a data member, so after deserialization the
        /// entry holds a TaskId but no task reference.
        /// </summary>
        [DataMember]
        private int _taskId;
        [DataMember]
        private ICollection<TaskHistoryFile> _vTS_TaskHistoryFile;
    
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string XMLConfiguration { get; set; }
        [DataMember]
        public virtual string ConfigurationType { get; set; }
        [DataMember]
        public virtual System.DateTime? ExecutionDateTime { get; set; }
        [DataMember]
        public virtual string DataType { get; set; }
        [DataMember]
        public virtual string LastExecutionResult { get; set; }
        [DataMember]
        public virtual string Message { get; set; }
        [DataMember]
        public virtual string Status { get; set; }
        [DataMember]
        public virtual string FilePath { get; set; }
        [DataMember]
        public virtual int? CaseCount { get; set; }
        [DataMember]
        public virtual string Filename { get; set; }
    
        /// <summary>
        /// A new value that differs from the linked task's Id clears VTS_Task before the key is
        /// stored, so the entry leaves that task's history list. A value equal to the task's Id
        /// keeps the link.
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
                // Skipping same-reference assignments ends the loop when Task's collection handler
                // sets this property back to the task it already holds.
                if (!ReferenceEquals(_vTS_Task, value))
                {
                    var previousValue = _vTS_Task;
                    _vTS_Task = value;
                    FixupVTS_Task(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Created on first read with FixupVTS_TaskHistoryFile attached. A collection assigned
        /// through the setter that is not a FixupCollection gets no handler, so its files are not
        /// linked back.
        /// </summary>
        public virtual ICollection<TaskHistoryFile> VTS_TaskHistoryFile
        {
            get
            {
                if (_vTS_TaskHistoryFile == null)
                {
                    var newCollection = new FixupCollection<TaskHistoryFile>();
                    newCollection.CollectionChanged += FixupVTS_TaskHistoryFile;
                    _vTS_TaskHistoryFile = newCollection;
                }
                return _vTS_TaskHistoryFile;
            }
            set
            {
                if (!ReferenceEquals(_vTS_TaskHistoryFile, value))
                {
                    var previousValue = _vTS_TaskHistoryFile as FixupCollection<TaskHistoryFile>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVTS_TaskHistoryFile;
                    }
                    _vTS_TaskHistoryFile = value;
                    var newValue = value as FixupCollection<TaskHistoryFile>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVTS_TaskHistoryFile;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches from the old task before joining the new one. The TaskId write at the end
        /// passes the setter's check, because the new Id now matches VTS_Task.Id and the link is
        /// kept.
        /// </summary>
        private void FixupVTS_Task(Task previousValue)
        {
            if (previousValue != null && previousValue.VTS_TaskHistory.Contains(this))
            {
                previousValue.VTS_TaskHistory.Remove(this);
            }
    
            if (VTS_Task != null)
            {
                if (!VTS_Task.VTS_TaskHistory.Contains(this))
                {
                    VTS_Task.VTS_TaskHistory.Add(this);
                }
                if (TaskId != VTS_Task.Id)
                {
                    TaskId = VTS_Task.Id;
                }
            }
        }
        /// <summary>
        /// Adding a file here sets its VTS_TaskHistory. The file's own fixup then finds itself
        /// already in this list and only copies this Id into TaskHistoryId.
        /// </summary>
        private void FixupVTS_TaskHistoryFile(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TaskHistoryFile item in e.NewItems)
                {
                    item.VTS_TaskHistory = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TaskHistoryFile item in e.OldItems)
                {
                    // A file already re-parented to another entry keeps its new link.
                    if (ReferenceEquals(item.VTS_TaskHistory, this))
                    {
                        item.VTS_TaskHistory = null;
                    }
                }
            }
        }
    }
}
