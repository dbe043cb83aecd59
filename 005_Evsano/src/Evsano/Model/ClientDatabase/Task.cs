/*
 * Holds one task record as a data contract and keeps its four child collections in step with each
 * child's back-reference to this task. Each collection property creates a FixupCollection on first
 * use and subscribes a Fixup handler. Adding an item then sets the item's VTS_Task to this task,
 * and removing it clears that link if it still points here. The child classes' own VTS_Task
 * setters push the other way, and both sides check before acting, so neither keeps calling the
 * other. Enum-typed wrappers at the end convert the stored string and byte columns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.API.Schedule;

namespace Evsano.Model.ClientDatabase
{
    using ScheduleType = Evsano.API.Enums.ScheduleType;
    [DataContract]
    public class Task
    {
        /// <summary>
        /// The collection backing fields are serialized directly rather than through the
        /// properties. A collection that reaches a field this way has no change handler, because
        /// only the getter and the setter attach one.
        /// </summary>
        [DataMember]
        private ICollection<TaskFile> _vTS_TaskFile;
        [DataMember]
        private ICollection<TaskHistory> _vTS_TaskHistory;
        [DataMember]
        private ICollection<DeleteUsersLog> _deleteUsersLogs;
        [DataMember]
        private ICollection<RenameUsersLog> _renameUsersLogs;

        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int ProjectId { get; set; }
        [DataMember]
        public virtual int? EmailNotificationId { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Description { get; set; }
        /// <summary>
        /// Stored as text holding an enum member name; ScheduleTypeEnum reads and writes it.
        /// </summary>
        [DataMember]
        public virtual string ScheduleType { get; set; }
        [DataMember]
        public virtual System.DateTime? ScheduleDateTime { get; set; }
        /// <summary>
        /// Text form of TaskStatus, read and written through StatusEnum.
        /// </summary>
        [DataMember]
        public virtual string Status { get; set; }
        [DataMember]
        public virtual int? CreatedBy { get; set; }
        [DataMember]
        public virtual System.DateTime? CreationDate { get; set; }
        [DataMember]
        public virtual int? ModifiedBy { get; set; }
        [DataMember]
        public virtual System.DateTime? ModificationDate { get; set; }
        [DataMember]
        public virtual string XMLConfiguration { get; set; }
        [DataMember]
        public virtual string ConfigurationType { get; set; }
        /// <summary>
        /// Raw byte behind TaskTypeEnum; it is null when no type has been stored.
        /// </summary>
        [DataMember]
        public virtual byte? TaskType { get; set; }
        [DataMember]
        public virtual string ApplicationName { get; set; }
        [DataMember]
        public virtual System.DateTime? LastExecutionDateTime { get; set; }
        [DataMember]
        public virtual string DataType { get; set; }
        [DataMember]
        public virtual string LastExecutionResult { get; set; }
        [DataMember]
        public virtual string Message { get; set; }
        [DataMember]
        public virtual double? Progress { get; set; }
        [DataMember]
        public virtual System.DateTime? StartDateTime { get; set; }
        [DataMember]
        public virtual string FilePath { get; set; }
    
        /// <summary>
        /// The getter never returns null: it creates the collection on first read. It also wires
        /// FixupVTS_TaskFile so later adds and removes update each TaskFile's VTS_Task.
        /// </summary>
        public virtual ICollection<TaskFile> VTS_TaskFile
        {
            get
            {
                if (_vTS_TaskFile == null)
                {
                    var newCollection = new FixupCollection<TaskFile>();
                    newCollection.CollectionChanged += FixupVTS_TaskFile;
                    _vTS_TaskFile = newCollection;
                }
                return _vTS_TaskFile;
            }
            set
            {
                // Assigning the same instance does nothing, which keeps the handler from being
                // attached twice.
                if (!ReferenceEquals(_vTS_TaskFile, value))
                {
                    // The handler moves from the old collection to the new one only when each is a
                    // FixupCollection. Any other ICollection is stored without syncing. Items
                    // already inside the assigned collection are not fixed up, because no change
                    // event runs for them.
                    var previousValue = _vTS_TaskFile as FixupCollection<TaskFile>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVTS_TaskFile;
                    }
                    _vTS_TaskFile = value;
                    var newValue = value as FixupCollection<TaskFile>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVTS_TaskFile;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same lazy creation and handler wiring as VTS_TaskFile, for TaskHistory children.
        /// </summary>
        public virtual ICollection<TaskHistory> VTS_TaskHistory
        {
            get
            {
                if (_vTS_TaskHistory == null)
                {
                    var newCollection = new FixupCollection<TaskHistory>();
                    newCollection.CollectionChanged += FixupVTS_TaskHistory;
                    _vTS_TaskHistory = newCollection;
                }
                return _vTS_TaskHistory;
            }
            set
            {
                if (!ReferenceEquals(_vTS_TaskHistory, value))
                {
                    var previousValue = _vTS_TaskHistory as FixupCollection<TaskHistory>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVTS_TaskHistory;
                    }
                    _vTS_TaskHistory = value;
                    var newValue = value as FixupCollection<TaskHistory>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVTS_TaskHistory;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern as VTS_TaskFile, for DeleteUsersLog children.
        /// </summary>
        public virtual ICollection<DeleteUsersLog> DeleteUsersLogs
        {
            get
            {
                if (_deleteUsersLogs == null)
                {
                    var newCollection = new FixupCollection<DeleteUsersLog>();
                    newCollection.CollectionChanged += FixupDeleteUsersLogs;
                    _deleteUsersLogs = newCollection;
                }
                return _deleteUsersLogs;
            }
            set
            {
                if (!ReferenceEquals(_deleteUsersLogs, value))
                {
                    var previousValue = _deleteUsersLogs as FixupCollection<DeleteUsersLog>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDeleteUsersLogs;
                    }
                    _deleteUsersLogs = value;
                    var newValue = value as FixupCollection<DeleteUsersLog>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDeleteUsersLogs;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern as VTS_TaskFile, for RenameUsersLog children.
        /// </summary>
        public virtual ICollection<RenameUsersLog> RenameUsersLogs
        {
            get
            {
                if (_renameUsersLogs == null)
                {
                    var newCollection = new FixupCollection<RenameUsersLog>();
                    newCollection.CollectionChanged += FixupRenameUsersLogs;
                    _renameUsersLogs = newCollection;
                }
                return _renameUsersLogs;
            }
            set
            {
                if (!ReferenceEquals(_renameUsersLogs, value))
                {
                    var previousValue = _renameUsersLogs as FixupCollection<RenameUsersLog>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRenameUsersLogs;
                    }
                    _renameUsersLogs = value;
                    var newValue = value as FixupCollection<RenameUsersLog>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRenameUsersLogs;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every change to VTS_TaskFile. Setting item.VTS_Task calls back into TaskFile,
        /// whose fixup finds the item already in the list, so it does not add it again; it then
        /// copies this Id into the item's TaskId.
        /// </summary>
        private void FixupVTS_TaskFile(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TaskFile item in e.NewItems)
                {
                    item.VTS_Task = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TaskFile item in e.OldItems)
                {
                    // Only links that still point here are cleared, so an item already moved to
                    // another task keeps its new parent.
                    if (ReferenceEquals(item.VTS_Task, this))
                    {
                        item.VTS_Task = null;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors FixupVTS_TaskFile for TaskHistory entries, including the same re-entry guards.
        /// </summary>
        private void FixupVTS_TaskHistory(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TaskHistory item in e.NewItems)
                {
                    item.VTS_Task = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TaskHistory item in e.OldItems)
                {
                    if (ReferenceEquals(item.VTS_Task, this))
                    {
                        item.VTS_Task = null;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors FixupVTS_TaskFile for DeleteUsersLog items.
        /// </summary>
        private void FixupDeleteUsersLogs(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (DeleteUsersLog item in e.NewItems)
                {
                    item.VTS_Task = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (DeleteUsersLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.VTS_Task, this))
                    {
                        item.VTS_Task = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupVTS_TaskFile for RenameUsersLog items.
        /// </summary>
        private void FixupRenameUsersLogs(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RenameUsersLog item in e.NewItems)
                {
                    item.VTS_Task = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (RenameUsersLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.VTS_Task, this))
                    {
                        item.VTS_Task = null;
                    }
                }
            }
        }

        /// <summary>
        /// These two have no DataMember, so they are not part of the serialized contract and hold
        /// their defaults after deserialization.
        /// </summary>
        public bool Reschedule { get; set; }
        public ScheduleDefinition ScheduleDefinition { get; set; }

        public TaskApplication TaskTypeEnum
        {
            // Casts the stored byte to TaskApplication. Reading it while TaskType is null throws
            // InvalidOperationException from Nullable.Value.
            get { return (TaskApplication)TaskType.Value; }
            set { TaskType = (byte)value; }
        }

        public TaskStatus StatusEnum
        {
            // Parses Status by member name, case-sensitively. A null Status throws
            // ArgumentNullException, and text that matches no member throws ArgumentException.
            get { return (TaskStatus)System.Enum.Parse(typeof(TaskStatus), Status); }
            set { Status = value.ToString(); }
        }

        public ScheduleType ScheduleTypeEnum
        {
            // typeof(ScheduleType) names the aliased enum, while the bare ScheduleType argument is
            // the string property. Parsing follows the same rules as StatusEnum.
            get { return (ScheduleType)System.Enum.Parse(typeof(ScheduleType), ScheduleType); }
            set { ScheduleType = value.ToString(); }
        }

    }
}
