/*
 * Entity classes for a client database that are serialized as data contracts and whose references
 * to related records are kept in step from both sides. Setting a reference property runs a Fixup
 * method. It removes this object from the old parent's collection, adds it to the new parent's
 * collection and copies the parent's Id into the foreign-key property. Setting a foreign-key
 * property to a value that differs from the attached parent's Id drops that reference first.
 * Collection properties are created lazily as FixupCollection instances whose CollectionChanged
 * handlers apply each add or remove to the other end of the relation.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.ModelConfiguration;
    using System.Data.Objects;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// A usage counter tied to a License, with optional limits, an encrypted JSON payload and an
    /// audit record id. LicenseId and License are kept consistent by the LicenseId setter and
    /// FixupLicense.
    /// </summary>
    [DataContract]
    public class Counter : Evsano.API.Interfaces.IAuditable
    {
        /// <summary>
        /// The foreign key lives in this backing field, which carries the DataMember mark, so it is
        /// serialized even though the LicenseId property is not marked.
        /// </summary>
        [DataMemberAttribute()]
        private int _licenseId;

        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        /// <summary>
        /// Changes only when the value differs. If a License is attached whose Id is not the new
        /// value, the reference is cleared first, which removes this counter from that License's
        /// Counters. Example: License.Id is 5 and LicenseId is set to 7, so License becomes null
        /// and _licenseId becomes 7. Setting 5 while License.Id is 5 keeps the reference.
        /// </summary>
        public virtual int LicenseId
        {
            get { return _licenseId; }
            set
            {
                if (_licenseId != value)
                {
                    if (License != null && License.Id != value)
                    {
                        License = null;
                    }
                    _licenseId = value;
                }
            }
        }


        [DataMemberAttribute()]
        public virtual int CounterType
        {
            get;
            set;
        }


        /// <summary>
        /// May be null if IsUnlimited is true
        /// </summary>
        [DataMemberAttribute()]
        public virtual Nullable<int> MaxValue
        {
            get;
            set;
        }


        /// <summary>
        /// May be null if IsUnlimited is true
        /// </summary>
        [DataMemberAttribute()]
        public virtual Nullable<int> RemainingValue
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual bool IsUnlimited
        {
            get;
            set;
        }


        /// <summary>
        /// Holds the encrypted text that CounterData decrypts and parses as JSON.
        /// </summary>
        [DataMemberAttribute()]
        public virtual string Data 
        { 
            get; 
            set; 
        }

        #endregion

        #region Navigation Properties

        private License _license;
        /// <summary>
        /// Uses reference equality, so assigning the instance already held does nothing. The new
        /// value is stored before FixupLicense runs, so the fixup reads the new License from the
        /// property and gets the old one as its argument.
        /// </summary>
        public virtual License License
        {
            get { return _license; }
            set
            {
                if (!ReferenceEquals(_license, value)){
                var previousValue = _license;
                _license = value;
                    FixupLicense(previousValue);
                }
            }
        }
        /// <summary>
        /// Removes this counter from the previous License's Counters, then adds it to the new
        /// License's Counters unless it is already there, then copies the new License's Id into
        /// LicenseId. The ids then match, so the LicenseId setter keeps the reference. Clearing
        /// License leaves LicenseId at its old value.
        /// </summary>
        private void FixupLicense(License previousValue)
        {
            if (previousValue != null && previousValue.Counters.Contains(this))
            {
                previousValue.Counters.Remove(this);
            }
            if (License != null)
            {
                if (!License.Counters.Contains(this))
                {
                    License.Counters.Add(this);
                }
                if (LicenseId != License.Id)
                {
                    LicenseId = License.Id;
                }
            }
        }

        #endregion

        #region Enum
        /// <summary>
        /// Casts CounterType to the enum and back without checking. An int with no matching enum
        /// member is returned as an undefined enum value rather than rejected.
        /// </summary>
        public Evsano.API.Enums.Client.LicenseCounterType CounterTypeEnum
        {
            get { return (Evsano.API.Enums.Client.LicenseCounterType)this.CounterType; }
            set { this.CounterType = (int)value; }
        }
        #endregion

        #region Helper code

        /// <summary>
        /// Cache for CounterData. It is filled on the first read and never cleared.
        /// </summary>
        private Evsano.API.Client.DTO.LicenseCounterDTO counterData;

        public Evsano.API.Client.DTO.LicenseCounterDTO CounterData
        {
            get
            {
                // On first read, decrypts Data with the key and vector from ClientLicenseKeys,
                // parses the result as JSON into the DTO and stores it. Later changes to Data are
                // not seen once the cache is set. A null result is not cached, so it is computed
                // again on the next read.
                return counterData ?? (counterData = Newtonsoft.Json.JsonConvert.DeserializeObject<Evsano.API.Client.DTO.LicenseCounterDTO>(Torrira.Util.Encrypter.Decrypt(this.Data, Evsano.Model.EvsanoDatabase.ClientLicenseKeys.ENCRYPTION_KEY, Evsano.Model.EvsanoDatabase.ClientLicenseKeys.ENCRYPTION_VECTOR)));
            }
        }

        #endregion

        #region IAuditable

        /// <summary>
        /// The audit id is Id in decimal text, so Id 42 gives "42".
        /// </summary>
        public string RecordId
        {
            get
            {
                return Id.ToString();
            }
        }

        #endregion
    }
    
    #region Supporting Classes
    /// <summary>
    /// Lookup record pairing a counter type Id with its Name. This is separate from the integer
    /// Counter.CounterType property.
    /// </summary>
    [DataContract]
    public class CounterType
    {
        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Name
        {
            get;
            set;
        }
    }
    #endregion
    /// <summary>
    /// Respondent's fields for special data that will vary from study to study
    /// </summary>
    [DataContract]
    public class CustomField
    {
        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual int ColumnNumber
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Name
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Description
        {
            get;
            set;
        }

        #endregion
    }
    /// <summary>
    /// The log for a delete users task
    /// </summary>
    [DataContract]
    public class DeleteUsersLog
    {
        /// <summary>
        /// Serialized backing field for TaskId. The TaskId property itself carries no DataMember
        /// mark.
        /// </summary>
        [DataMemberAttribute()]
        private int _taskId;

        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        /// <summary>
        /// If a VTS_Task is attached whose Id differs from the new value, the reference is dropped
        /// first, which removes this log from that task's DeleteUsersLogs. The new id is then
        /// stored.
        /// </summary>
        public virtual int TaskId
        {
            get { return _taskId; }
            set
            {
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


        [DataMemberAttribute()]
        public virtual Nullable<int> UserId
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string UserName
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual byte Status
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string ErrorMessage
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual System.DateTime Date
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private Task _vTS_Task;
        /// <summary>
        /// Reassigning the same instance does nothing. Otherwise the new task is stored and
        /// FixupVTS_Task moves this log between the two tasks' DeleteUsersLogs collections.
        /// </summary>
        public virtual Task VTS_Task
        {
            get { return _vTS_Task; }
            set
            {
                if (!ReferenceEquals(_vTS_Task, value)){
                var previousValue = _vTS_Task;
                _vTS_Task = value;
                    FixupVTS_Task(previousValue);
                }
            }
        }
        /// <summary>
        /// Takes this log out of the old task's DeleteUsersLogs and puts it in the new task's,
        /// skipping the add if it is already present. It then copies the task's Id into TaskId.
        /// Setting VTS_Task to null leaves TaskId unchanged.
        /// </summary>
        private void FixupVTS_Task(Task previousValue)
        {
            if (previousValue != null && previousValue.DeleteUsersLogs.Contains(this))
            {
                previousValue.DeleteUsersLogs.Remove(this);
            }
            if (VTS_Task != null)
            {
                if (!VTS_Task.DeleteUsersLogs.Contains(this))
                {
                    VTS_Task.DeleteUsersLogs.Add(this);
                }
                if (TaskId != VTS_Task.Id)
                {
                    TaskId = VTS_Task.Id;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Distribution contains the base details of a survey distribution.
    /// </summary>
    [DataContract]
    public class Distribution
    {
        /// <summary>
        /// Serialized backing field for SurveyId. The SurveyId property is not marked.
        /// </summary>
        [DataMemberAttribute()]
        private int _surveyId;

        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        /// <summary>
        /// Setting an id that differs from the attached Survey's Id drops the Survey reference,
        /// which removes this distribution from that survey's Distributions, before the id is
        /// stored.
        /// </summary>
        public virtual int SurveyId
        {
            get
            {
                return _surveyId;
            }
            set
            {
                if (_surveyId != value)
                {
                    if (Survey != null && Survey.Id != value)
                    {
                        Survey = null;
                    }
                    _surveyId = value;
                }
            }
        }


        [DataMemberAttribute()]
        public virtual string Name
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Description
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual byte Type
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual byte Status
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Schedule
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual Nullable<System.DateTime> CreationDate
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual Nullable<System.DateTime> ModificationDate
        {
            get;
            set;
        }


        /// <summary>
        /// The email template to be used for email distributions.
        /// </summary>
        [DataMemberAttribute()]
        public virtual Nullable<int> EmailNotificationId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private Survey _survey;
        /// <summary>
        /// On change, stores the new survey and lets FixupSurvey update both surveys' Distributions
        /// collections and SurveyId.
        /// </summary>
        public virtual Survey Survey
        {
            get { return _survey; }
            set
            {
                if (!ReferenceEquals(_survey, value)){
                var previousValue = _survey;
                _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }
        private ICollection<RecipientList> _recipientLists;
        /// <summary>
        /// Created on first read with FixupRecipientLists attached. The setter moves the handler
        /// from the old collection to the new one only when each is a FixupCollection. A plain
        /// ICollection assigned here gets no handler, so later adds and removes on it are not
        /// applied to the recipient lists. Items already in either collection are not touched by
        /// the setter.
        /// </summary>
        public virtual ICollection<RecipientList> RecipientLists
        {
            get
            {
                if (_recipientLists == null)
                {
                    var newCollection = new FixupCollection<RecipientList>();
                    newCollection.CollectionChanged += FixupRecipientLists;
                    _recipientLists = newCollection;
                }
                return _recipientLists;
            }
            set
            {
                if (!ReferenceEquals(_recipientLists, value))
                {
                    var previousValue = _recipientLists as FixupCollection<RecipientList>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRecipientLists;
                    }
                    _recipientLists = value;
                    var newValue = value as FixupCollection<RecipientList>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRecipientLists;
                    }
                }
            }
        }
        private ICollection<Recipient> _recipients;
        /// <summary>
        /// Same lazy creation and handler switching as RecipientLists, with FixupRecipients
        /// applying changes to each Recipient's Distributions.
        /// </summary>
        public virtual ICollection<Recipient> Recipients
        {
            get
            {
                if (_recipients == null)
                {
                    var newCollection = new FixupCollection<Recipient>();
                    newCollection.CollectionChanged += FixupRecipients;
                    _recipients = newCollection;
                }
                return _recipients;
            }
            set
            {
                if (!ReferenceEquals(_recipients, value))
                {
                    var previousValue = _recipients as FixupCollection<Recipient>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRecipients;
                    }
                    _recipients = value;
                    var newValue = value as FixupCollection<Recipient>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRecipients;
                    }
                }
            }
        }
        private ICollection<Distributions_SMS_History> _distributions_SMS_History;
        /// <summary>
        /// Same pattern, with FixupDistributions_SMS_History setting or clearing each history
        /// record's Distributions reference.
        /// </summary>
        public virtual ICollection<Distributions_SMS_History> Distributions_SMS_History
        {
            get
            {
                if (_distributions_SMS_History == null)
                {
                    var newCollection = new FixupCollection<Distributions_SMS_History>();
                    newCollection.CollectionChanged += FixupDistributions_SMS_History;
                    _distributions_SMS_History = newCollection;
                }
                return _distributions_SMS_History;
            }
            set
            {
                if (!ReferenceEquals(_distributions_SMS_History, value))
                {
                    var previousValue = _distributions_SMS_History as FixupCollection<Distributions_SMS_History>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDistributions_SMS_History;
                    }
                    _distributions_SMS_History = value;
                    var newValue = value as FixupCollection<Distributions_SMS_History>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDistributions_SMS_History;
                    }
                }
            }
        }

        /// <summary>
        /// This is the only collection field here that is marked DataMember, so its contents are
        /// serialized with the distribution.
        /// </summary>
        [DataMemberAttribute()]
        private ICollection<InvitationTaskHistory> _vEM_InvitationTaskHistory;
        /// <summary>
        /// Same lazy creation and handler switching, with FixupVEM_InvitationTaskHistory keeping
        /// each history item's Distributions reference in step.
        /// </summary>
        public virtual ICollection<InvitationTaskHistory> VEM_InvitationTaskHistory
        {
            get
            {
                if (_vEM_InvitationTaskHistory == null)
                {
                    var newCollection = new FixupCollection<InvitationTaskHistory>();
                    newCollection.CollectionChanged += FixupVEM_InvitationTaskHistory;
                    _vEM_InvitationTaskHistory = newCollection;
                }
                return _vEM_InvitationTaskHistory;
            }
            set
            {
                if (!ReferenceEquals(_vEM_InvitationTaskHistory, value))
                {
                    var previousValue = _vEM_InvitationTaskHistory as FixupCollection<InvitationTaskHistory>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_InvitationTaskHistory;
                    }
                    _vEM_InvitationTaskHistory = value;
                    var newValue = value as FixupCollection<InvitationTaskHistory>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_InvitationTaskHistory;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Removes this distribution from the previous survey's Distributions, adds it to the new
        /// survey's unless it is already there, and copies the survey's Id into SurveyId. When
        /// Survey becomes null, SurveyId keeps its old value.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (previousValue != null && previousValue.Distributions.Contains(this))
            {
                previousValue.Distributions.Remove(this);
            }
            if (Survey != null)
            {
                if (!Survey.Distributions.Contains(this))
                {
                    Survey.Distributions.Add(this);
                }
                if (SurveyId != Survey.Id)
                {
                    SurveyId = Survey.Id;
                }
            }
        }
    
        /// <summary>
        /// Many-to-many mirror. Each added RecipientList gets this distribution in its
        /// Distributions unless it is already present, and each removed one has it taken out. The
        /// Contains checks keep an already-linked pair from being added twice.
        /// </summary>
        private void FixupRecipientLists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RecipientList item in e.NewItems)
                {
                    if (!item.Distributions.Contains(this))
                    {
                        item.Distributions.Add(this);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (RecipientList item in e.OldItems)
                {
                    if (item.Distributions.Contains(this))
                    {
                        item.Distributions.Remove(this);
                    }
                }
            }
        }
        /// <summary>
        /// Same many-to-many mirror as FixupRecipientLists, applied to each Recipient's
        /// Distributions collection.
        /// </summary>
        private void FixupRecipients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Recipient item in e.NewItems)
                {
                    if (!item.Distributions.Contains(this))
                    {
                        item.Distributions.Add(this);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Recipient item in e.OldItems)
                {
                    if (item.Distributions.Contains(this))
                    {
                        item.Distributions.Remove(this);
                    }
                }
            }
        }
        /// <summary>
        /// One-to-many mirror. An added history record has its Distributions reference pointed
        /// here, and its own fixup then sees the record already in this collection and sets its
        /// DistributionId. A removed record is cleared only if it still points here, so a record
        /// already moved to another distribution keeps that link.
        /// </summary>
        private void FixupDistributions_SMS_History(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Distributions_SMS_History item in e.NewItems)
                {
                    item.Distributions = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Distributions_SMS_History item in e.OldItems)
                {
                    if (ReferenceEquals(item.Distributions , this))
                    {
                        item.Distributions = null;
                    }
                }
            }
        }
        /// <summary>
        /// Same one-to-many mirror for invitation task history items. A removed item's reference is
        /// cleared only while it still points to this distribution.
        /// </summary>
        private void FixupVEM_InvitationTaskHistory(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (InvitationTaskHistory item in e.NewItems)
                {
                    item.Distributions = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (InvitationTaskHistory item in e.OldItems)
                {
                    if (ReferenceEquals(item.Distributions , this))
                    {
                        item.Distributions = null;
                    }
                }
            }
        }

        #endregion
        #region Enum
        /// <summary>
        /// Exposes the byte Type as the DistributionType enum. Both directions are plain casts with
        /// no range check.
        /// </summary>
        public Evsano.API.Enums.DistributionType DistributionType
        {
            get { return (Evsano.API.Enums.DistributionType)this.Type; }
            set { this.Type = (byte)value; }
        }
        #endregion
    }
    /// <summary>
    /// Information about outgoing sms configuration to be used for an invitation
    /// </summary>
    [DataContract]
    public class Distributions_OutgoingSMSConfigurations
    {
        /// <summary>
        /// Serialized backing field for DistributionId, which links this record to an
        /// SMS_Distribution.
        /// </summary>
        [DataMemberAttribute()]
        private int _distributionId;

        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        /// <summary>
        /// If the attached SMS_Distribution has a different Id, the reference is cleared first,
        /// which removes this record from its Distributions_OutgoingSMSConfigurations. The new id
        /// is then stored.
        /// </summary>
        public virtual int DistributionId
        {
            get { return _distributionId; }
            set
            {
                if (_distributionId != value)
                {
                    if (Distributions_SMS_Distributions != null && Distributions_SMS_Distributions.Id != value)
                    {
                        Distributions_SMS_Distributions = null;
                    }
                    _distributionId = value;
                }
            }
        }


        [DataMemberAttribute()]
        public virtual int OutgoingConfigurationId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private SMS_Distribution _distributions_SMS_Distributions;
        /// <summary>
        /// On a change of instance, stores the new SMS distribution and runs the fixup with the old
        /// one.
        /// </summary>
        public virtual SMS_Distribution Distributions_SMS_Distributions
        {
            get { return _distributions_SMS_Distributions; }
            set {
                if (!ReferenceEquals(_distributions_SMS_Distributions, value)){
                var previousValue = _distributions_SMS_Distributions;
                _distributions_SMS_Distributions = value;
                    FixupDistributions_SMS_Distributions(previousValue);
                }
            }
        }
        /// <summary>
        /// Moves this record from the old SMS distribution's
        /// Distributions_OutgoingSMSConfigurations to the new one's, without adding it twice. It
        /// then copies the new parent's Id into DistributionId. Clearing the reference leaves
        /// DistributionId as it was.
        /// </summary>
        private void FixupDistributions_SMS_Distributions(SMS_Distribution previousValue)
        {
            if (previousValue != null && previousValue.Distributions_OutgoingSMSConfigurations.Contains(this))
            {
                previousValue.Distributions_OutgoingSMSConfigurations.Remove(this);
            }
            if (Distributions_SMS_Distributions != null)
            {
                if (!Distributions_SMS_Distributions.Distributions_OutgoingSMSConfigurations.Contains(this))
                {
                    Distributions_SMS_Distributions.Distributions_OutgoingSMSConfigurations.Add(this);
                }
                if (DistributionId != Distributions_SMS_Distributions.Id)
                {
                    DistributionId = Distributions_SMS_Distributions.Id;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// The record of an sms distribution attempt
    /// </summary>
    [DataContract]
    public class Distributions_SMS_History
    {
        /// <summary>
        /// The foreign key here is nullable, so a history record may exist without a distribution.
        /// </summary>
        [DataMemberAttribute()]
        private Nullable<int> _distributionId;
    
        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }

        /// <summary>
        /// True only while the DistributionId setter runs. It stops FixupDistributions from
        /// resetting the key to null while the setter itself is clearing the reference and storing
        /// a new id.
        /// </summary>
        private bool _settingFK = false;
        /// <summary>
        /// Example: Distributions.Id is 3 and DistributionId is set to 8. The flag is raised,
        /// Distributions is set to null, the fixup skips its reset because of the flag,
        /// _distributionId becomes 8, and the finally block lowers the flag even if an exception is
        /// thrown.
        /// </summary>
        public virtual Nullable<int> DistributionId
        {
            get { return _distributionId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_distributionId != value)
                    {
                        // The comparison is between an int Id and an int? value. Setting
                        // DistributionId to null therefore always detaches an attached
                        // distribution.
                        if (Distributions != null && Distributions.Id != value)
                        {
                            Distributions = null;
                        }
                        _distributionId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }


        [DataMemberAttribute()]
        public virtual Nullable<int> RespondentId
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string RecipientPhone
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual byte Status
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual Nullable<System.DateTime> TimeStamp
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Message
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string MessageId
        {
            get;
            set;
        }


        /// <summary>
        /// Lets you know which outgoing sms configuration was used for this invitation
        /// </summary>
        [DataMemberAttribute()]
        public virtual Nullable<int> OutgoingConfigurationId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private Distribution _distributions;
        /// <summary>
        /// On a change of instance, stores the new distribution before FixupDistributions runs, so
        /// the fixup reads the new value through the property.
        /// </summary>
        public virtual Distribution Distributions
        {
            get { return _distributions; }
            set {
                if (!ReferenceEquals(_distributions, value)){
                var previousValue = _distributions;
                _distributions = value;
                    FixupDistributions(previousValue);
                }
            }
        }
        /// <summary>
        /// Moves this record from the old distribution's Distributions_SMS_History to the new one's
        /// and copies the new Id into DistributionId. Unlike the other fixups here, clearing the
        /// reference directly also sets DistributionId to null, unless the clear came from the
        /// DistributionId setter.
        /// </summary>
        private void FixupDistributions(Distribution previousValue)
        {
            if (previousValue != null && previousValue.Distributions_SMS_History.Contains(this))
            {
                previousValue.Distributions_SMS_History.Remove(this);
            }
            if (Distributions != null)
            {
                if (!Distributions.Distributions_SMS_History.Contains(this))
                {
                    Distributions.Distributions_SMS_History.Add(this);
                }
                if (DistributionId != Distributions.Id)
                {
                    DistributionId = Distributions.Id;
                }
            }
            else if (!_settingFK) {
                DistributionId = default(int?);
            }
        }

        #endregion
    }
    /// <summary>
    /// Email attachment that will be sent along with the email when using online invitations
    /// </summary>
    [DataContract]
    public class EmailAttachment
    {
        /// <summary>
        /// Serialized backing field for EmailInvitationId. The property itself is not marked.
        /// </summary>
        [DataMemberAttribute()]
        private int _emailInvitationId;

        #region Primitive Properties

        [DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }


        /// <summary>
        /// An id that differs from the attached VEM_EmailInvitation's Id drops that reference
        /// first, which removes this attachment from the invitation's VEM_EmailAttachment. The new
        /// id is then stored.
        /// </summary>
        public virtual int EmailInvitationId
        {
            get { return _emailInvitationId; }
            set
            {
                if (_emailInvitationId != value)
                {
                    if (VEM_EmailInvitation != null && VEM_EmailInvitation.Id != value)
                    {
                        VEM_EmailInvitation = null;
                    }
                    _emailInvitationId = value;
                }
            }
        }


        [DataMemberAttribute()]
        public virtual string Name
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual string Type
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual byte[] Data
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private EmailInvitation _vEM_EmailInvitation;
        /// <summary>
        /// Assigning a different instance stores it and lets FixupVEM_EmailInvitation update both
        /// invitations' attachment collections and the id.
        /// </summary>
        public virtual EmailInvitation VEM_EmailInvitation
        {
            get { return _vEM_EmailInvitation; }
            set
            {
                if (!ReferenceEquals(_vEM_EmailInvitation, value))
                {
                    var previousValue = _vEM_EmailInvitation;
                    _vEM_EmailInvitation = value;
                    FixupVEM_EmailInvitation(previousValue);
                }
            }
        }

        /// <summary>
        /// Takes this attachment out of the previous invitation's VEM_EmailAttachment, adds it to
        /// the new one's unless it is already present, and copies the invitation's Id into
        /// EmailInvitationId. Clearing the reference leaves the id unchanged.
        /// </summary>
        private void FixupVEM_EmailInvitation(EmailInvitation previousValue)
        {
            if (previousValue != null && previousValue.VEM_EmailAttachment.Contains(this))
            {
                previousValue.VEM_EmailAttachment.Remove(this);
            }
            if (VEM_EmailInvitation != null)
            {
                if (!VEM_EmailInvitation.VEM_EmailAttachment.Contains(this))
                {
                    VEM_EmailInvitation.VEM_EmailAttachment.Add(this);
                }
                if (EmailInvitationId != VEM_EmailInvitation.Id)
                {
                    EmailInvitationId = VEM_EmailInvitation.Id;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// A Distribution subtype that adds the email invitation link, a recipient type and an optional
    /// outgoing mail configuration id. It inherits all of the Survey, recipient and history fixups
    /// from Distribution.
    /// </summary>
    [DataContract]
    public class EmailDistribution : Distribution
    {
        /// <summary>
        /// The distribution part of this record, as the code written for the composed model names it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Distribution Distribution => this;

        /// <summary>
        /// Serialized backing field for EmailInvitationId. The property itself carries no
        /// DataMember mark.
        /// </summary>
        [DataMemberAttribute()]
        private int _emailInvitationId;

        #region Primitive Properties

        /// <summary>
        /// Setting an id that differs from the attached EmailInvitation's Id detaches it, which
        /// removes this distribution from that invitation's EmailDistributions, before the id is
        /// stored.
        /// </summary>
        public virtual int EmailInvitationId
        {
            get { return _emailInvitationId; }
            set
            {
                if (_emailInvitationId != value)
                {
                    if (EmailInvitation != null && EmailInvitation.Id != value)
                    {
                        EmailInvitation = null;
                    }
                    _emailInvitationId = value;
                }
            }
        }


        [DataMemberAttribute()]
        public virtual byte RecipientType
        {
            get;
            set;
        }


        [DataMemberAttribute()]
        public virtual Nullable<int> OutgoingMailConfigurationId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private EmailInvitation _emailInvitation;
        /// <summary>
        /// Reassigning the same instance does nothing. Otherwise the new invitation is stored and
        /// FixupEmailInvitation moves this distribution between the invitations'
        /// EmailDistributions.
        /// </summary>
        public virtual EmailInvitation EmailInvitation
        {
            get { return _emailInvitation; }
            set
            {
                if (!ReferenceEquals(_emailInvitation, value))
                {
                    var previousValue = _emailInvitation;
                    _emailInvitation = value;
                    FixupEmailInvitation(previousValue);
                }
            }
        }
        /// <summary>
        /// Removes this distribution from the old invitation's EmailDistributions, adds it to the
        /// new one's unless it is already present, and copies the new invitation's Id into
        /// EmailInvitationId. Clearing the reference leaves EmailInvitationId unchanged.
        /// </summary>
        private void FixupEmailInvitation(EmailInvitation previousValue)
        {
            if (previousValue != null && previousValue.EmailDistributions.Contains(this))
            {
                previousValue.EmailDistributions.Remove(this);
            }
            if (EmailInvitation != null)
            {
                if (!EmailInvitation.EmailDistributions.Contains(this))
                {
                    EmailInvitation.EmailDistributions.Add(this);
                }
                if (EmailInvitationId != EmailInvitation.Id)
                {
                    EmailInvitationId = EmailInvitation.Id;
                }
            }
        }

        #endregion
        #region Enum
        /// <summary>
        /// Reads and writes RecipientType as the EmailInvitationRecipientType enum through plain
        /// casts, with no check that the byte names a defined member.
        /// </summary>
        public Evsano.API.Enums.EmailInvitationRecipientType InvitationRecipientType
        {
            get { return (Evsano.API.Enums.EmailInvitationRecipientType)this.RecipientType; }
            set { this.RecipientType = (byte)value; }
        }
        #endregion
    }
}
