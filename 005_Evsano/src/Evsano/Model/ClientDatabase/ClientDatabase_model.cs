/*
 * Entity classes for a client database, each serializable through DataContract, whose scalar key
 * properties and object references are kept consistent in memory. On the child side, assigning a
 * reference runs a Fixup method. That method removes the object from the previous parent's
 * collection, adds it to the new parent's collection and copies the parent's Id into the key.
 * Assigning a key that differs from the attached parent's Id drops the reference. On the parent
 * side, collections are lazily created FixupCollection instances whose CollectionChanged handler
 * writes or clears each item's back-reference. ReferenceEquals, value-inequality and Contains
 * checks stop these mutually calling setters from looping.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Collections.Generic;
    using Evsano.API.Enums.Client;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Filter record tied to a survey through the ProjectId key and the Survey reference.
    /// FilterTitle, DataXML and Type are stored as given, with no checks.
    /// </summary>
    [DataContract()]
    public class FiltersDefinition
    {
        /// <summary>
        /// Backing field for ProjectId. DataContract serialization reads and writes this field
        /// directly, so deserializing restores the key without running the setter's reference
        /// check.
        /// </summary>
        [DataMember()]
        private int _projectId;
        /// <summary>
        /// Not marked as a data member, so the Survey reference is not serialized; only the key
        /// survives a round trip.
        /// </summary>
        private Survey _survey;
    
        [DataMember()]
        public virtual int FilterId
        {
            get;
            set;
        }
        public virtual int ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                // Setting the same value returns without any work, which also ends the call back
                // from FixupSurvey when the key already matches.
                if (_projectId != value)
                {
                    // A new key that no longer matches the attached survey detaches it first. For
                    // example, with Survey.Id 7 and ProjectId 7, setting ProjectId to 9 sets
                    // Survey to null, which removes this filter from that survey's
                    // FiltersDefinitions, and then _projectId becomes 9.
                    if (this.Survey != null && this.Survey.Id != value)
                    {
                        this.Survey = null;
                    }
                    _projectId = value;
                }
            }
        }
        [DataMember()]
        public virtual string FilterTitle
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string DataXML
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Type
        {
            get;
            set;
        }
        /// <summary>
        /// The new survey is stored before FixupSurvey runs, so the fixup sees the new value
        /// through this.Survey and the old one through its argument. Reassigning the same instance
        /// does nothing, which stops the loop if the survey's collection writes this property back.
        /// </summary>
        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                if (!object.ReferenceEquals(_survey, value))
                {
                    Survey previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }

        /// <summary>
        /// Moves this filter from the old survey's FiltersDefinitions to the new one and copies the
        /// survey's Id into ProjectId. Trace: with ProjectId 3 and Survey set to a survey with Id
        /// 7, the filter is added to that survey's collection, then ProjectId = 7 runs. Its setter
        /// sees Survey.Id equal to 7, keeps the reference and stores 7. When the new survey is
        /// null, only the removal happens and ProjectId keeps its old value.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            // The Contains check means Remove is only called while the old survey still lists this
            // filter.
            if (previousValue != null && previousValue.FiltersDefinitions.Contains(this))
            {
                previousValue.FiltersDefinitions.Remove(this);
            }

            if (this.Survey != null)
            {
                // Skipping the add when the filter is already present keeps the collection free of
                // a second entry for the same filter.
                if (!this.Survey.FiltersDefinitions.Contains(this))
                {
                    this.Survey.FiltersDefinitions.Add(this);
                }
                if (ProjectId != this.Survey.Id)
                {
                    ProjectId = this.Survey.Id;
                }
            }
        }
    }

    /// <summary>
    /// Execution record for a Distribution, linked through DistributionId and the Distributions
    /// reference. ExecutionDateTime and CaseCount may be null, and Status is held as a byte.
    /// </summary>
    [DataContract()]
    public class InvitationTaskHistory
    {
        /// <summary>
        /// Serialized as a field, so a deserialized record gets its key without the setter and
        /// without any Distribution reference.
        /// </summary>
        [DataMember()]
        private int _distributionId;
        private Distribution _distributions;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        public virtual int DistributionId
        {
            get
            {
                return _distributionId;
            }
            set
            {
                // Only a real change runs. A different key detaches a Distribution whose Id no
                // longer matches and then stores the key, so after the call the reference is
                // either null or has that Id.
                if (_distributionId != value)
                {
                    if (Distributions != null && Distributions.Id != value)
                    {
                        Distributions = null;
                    }
                    _distributionId = value;
                }
            }
        }
        [DataMember()]
        public virtual Nullable<System.DateTime> ExecutionDateTime
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Message
        {
            get;
            set;
        }
        [DataMember()]
        public virtual byte Status
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> CaseCount
        {
            get;
            set;
        }
        /// <summary>
        /// Assigning a different Distribution stores it and then calls FixupDistributions with the
        /// old value. Reassigning the same instance is ignored.
        /// </summary>
        public virtual Distribution Distributions
        {
            get
            {
                return _distributions;
            }
            set
            {
                if (!object.ReferenceEquals(_distributions, value))
                {
                    Distribution previousValue = _distributions;
                    _distributions = value;
                    FixupDistributions(previousValue);
                }
            }
        }

        /// <summary>
        /// Keeps the parents' VEM_InvitationTaskHistory collections and DistributionId in step with
        /// the reference. Example: moving an entry from distribution 4 to distribution 6 removes it
        /// from the first collection, adds it to the second and sets DistributionId to 6. Clearing
        /// the reference removes it from distribution 4's collection but leaves DistributionId at
        /// 4.
        /// </summary>
        private void FixupDistributions(Distribution previousValue)
        {
            if (previousValue != null && previousValue.VEM_InvitationTaskHistory.Contains(this))
            {
                previousValue.VEM_InvitationTaskHistory.Remove(this);
            }

            if (Distributions != null)
            {
                if (!Distributions.VEM_InvitationTaskHistory.Contains(this))
                {
                    Distributions.VEM_InvitationTaskHistory.Add(this);
                }
                if (DistributionId != Distributions.Id)
                {
                    DistributionId = Distributions.Id;
                }
            }
        }
    }

    /// <summary>
    /// Joins an EmailInvitation and an EmailTemplate with a Condition string and a byte Position.
    /// Each side has its own key, reference and fixup, and the two sides do not touch each other.
    /// </summary>
    [DataContract()]
    public class InvitationTemplateCondition
    {
        /// <summary>
        /// Both key fields are serialized directly, while the Invitation and Template references
        /// are not serialized at all.
        /// </summary>
        [DataMember()]
        private int _invitationId;
        [DataMember()]
        private int _templateId;
        private EmailInvitation _invitation;
        private EmailTemplate _template;
    
        public virtual int InvitationId
        {
            get
            {
                return _invitationId;
            }
            set
            {
                // A changed key drops an attached invitation whose Id differs, then stores the
                // key. Setting the current value is a no-op.
                if (_invitationId != value)
                {
                    if (Invitation != null && Invitation.Id != value)
                    {
                        Invitation = null;
                    }
                    _invitationId = value;
                }
            }
        }
        public virtual int TemplateId
        {
            get
            {
                return _templateId;
            }
            set
            {
                // Same rule for the template side: a differing TemplateId detaches the Template
                // before the new key is stored.
                if (_templateId != value)
                {
                    if (Template != null && Template.Id != value)
                    {
                        Template = null;
                    }
                    _templateId = value;
                }
            }
        }
        [DataMember()]
        public virtual string Condition
        {
            get;
            set;
        }
        [DataMember()]
        public virtual byte Position
        {
            get;
            set;
        }
        /// <summary>
        /// Assigning a different invitation stores it and then calls FixupInvitation, which updates
        /// both invitations' TemplateConditions and the InvitationId key.
        /// </summary>
        public virtual EmailInvitation Invitation
        {
            get
            {
                return _invitation;
            }
            set
            {
                if (!object.ReferenceEquals(_invitation, value))
                {
                    EmailInvitation previousValue = _invitation;
                    _invitation = value;
                    FixupInvitation(previousValue);
                }
            }
        }
        /// <summary>
        /// Same pattern for the template reference, handled by FixupTemplate.
        /// </summary>
        public virtual EmailTemplate Template
        {
            get
            {
                return _template;
            }
            set
            {
                if (!object.ReferenceEquals(_template, value))
                {
                    EmailTemplate previousValue = _template;
                    _template = value;
                    FixupTemplate(previousValue);
                }
            }
        }

        /// <summary>
        /// The parent collection here is TemplateConditions. Example: moving from an invitation
        /// with Id 2 to one with Id 5 removes this condition from the first and adds it to the
        /// second. It then sets InvitationId to 5, whose setter keeps the new reference because its
        /// Id matches.
        /// </summary>
        private void FixupInvitation(EmailInvitation previousValue)
        {
            if (previousValue != null && previousValue.TemplateConditions.Contains(this))
            {
                previousValue.TemplateConditions.Remove(this);
            }

            if (Invitation != null)
            {
                if (!Invitation.TemplateConditions.Contains(this))
                {
                    Invitation.TemplateConditions.Add(this);
                }
                if (InvitationId != Invitation.Id)
                {
                    InvitationId = Invitation.Id;
                }
            }
        }

        /// <summary>
        /// Same steps against the template's VEM_InvitationTemplates collection. Setting Template
        /// to null removes the condition from the old template's collection but leaves TemplateId
        /// unchanged.
        /// </summary>
        private void FixupTemplate(EmailTemplate previousValue)
        {
            if (previousValue != null && previousValue.VEM_InvitationTemplates.Contains(this))
            {
                previousValue.VEM_InvitationTemplates.Remove(this);
            }

            if (Template != null)
            {
                if (!Template.VEM_InvitationTemplates.Contains(this))
                {
                    Template.VEM_InvitationTemplates.Add(this);
                }
                if (TemplateId != Template.Id)
                {
                    TemplateId = Template.Id;
                }
            }
        }
    }

    /// <summary>
    /// License record holding issue, expiration and installation dates, an Active flag, an optional
    /// user group and a request token. It owns Counter and Feature collections whose items are
    /// pointed back at it. RecordId, exposed alongside IAuditable, gives the Id as text.
    /// </summary>
    [DataContract()]
    public class License : Evsano.API.Interfaces.IAuditable
    {
        /// <summary>
        /// Collection backing fields are serialized as fields, like the other data members of this
        /// class.
        /// </summary>
        [DataMember()]
        private ICollection<Counter> _counters;
        [DataMember()]
        private ICollection<Feature> _features;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual System.DateTime IssueDate
        {
            get;
            set;
        }
        [DataMember()]
        public virtual System.DateTime ExpirationDate
        {
            get;
            set;
        }
        [DataMember()]
        public virtual System.DateTime InstallationDate
        {
            get;
            set;
        }
        [DataMember()]
        public virtual bool Active
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> UserGroupId
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string RequestToken
        {
            get;
            set;
        }
        /// <summary>
        /// The getter never returns null: the first read, or the first read after null was
        /// assigned, creates an empty FixupCollection with FixupCounters already attached.
        /// </summary>
        public virtual ICollection<Counter> Counters
        {
            get
            {
                if (_counters == null)
                {
                    // Attaching the handler before storing the collection means counters added
                    // through this property get License set by FixupCounters.
                    var newCollection = new FixupCollection<Counter>();
                    newCollection.CollectionChanged += FixupCounters;
                    _counters = newCollection;
                }
                return _counters;
            }
            set
            {
                // Replacing the collection moves the handler: it is detached from the old
                // FixupCollection and attached to the new one. A plain ICollection that is not a
                // FixupCollection is stored without a handler, so adding to it does not set the
                // items' License. Items already inside an assigned collection are not touched;
                // only later changes reach the handler.
                if (!object.ReferenceEquals(_counters, value))
                {
                    var previousValue = _counters as FixupCollection<Counter>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupCounters;
                    }
                    _counters = value;
                    var newValue = value as FixupCollection<Counter>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupCounters;
                    }
                }
            }
        }
        /// <summary>
        /// Features follows the same lazy creation and handler swapping as Counters, with
        /// FixupFeatures as the handler.
        /// </summary>
        public virtual ICollection<Feature> Features
        {
            get
            {
                if (_features == null)
                {
                    var newCollection = new FixupCollection<Feature>();
                    newCollection.CollectionChanged += FixupFeatures;
                    _features = newCollection;
                }
                return _features;
            }
            set
            {
                if (!object.ReferenceEquals(_features, value))
                {
                    var previousValue = _features as FixupCollection<Feature>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupFeatures;
                    }
                    _features = value;
                    var newValue = value as FixupCollection<Feature>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupFeatures;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each CollectionChanged of Counters. Every added counter gets License set to this
        /// license. A removed counter has License cleared only if it still points here, so a
        /// counter already moved to another license stays attached there.
        /// </summary>
        private void FixupCounters(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Counter item in e.NewItems)
                {
                    item.License = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Counter item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.License, this))
                    {
                        item.License = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules for Features: added features point to this license, and removed ones are
        /// cleared only while still pointing here.
        /// </summary>
        private void FixupFeatures(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Feature item in e.NewItems)
                {
                    item.License = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Feature item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.License, this))
                    {
                        item.License = null;
                    }
                }
            }
        }

        /// <summary>
        /// Id as text, for example 42 gives "42". A license whose Id was never set gives "0".
        /// </summary>
        public string RecordId
        {
            get
            {
                return Id.ToString();
            }
        }
    }

    /// <summary>
    /// Limit value for one counter type, with IsUnlimited as a flag separate from Value. The type
    /// is stored as an int and exposed as LicenseCounterType through CounterTypeEnum.
    /// </summary>
    [DataContract()]
    public class Limit : Evsano.API.Interfaces.IAuditable
    {

        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual int CounterType
        {
            get;
            set;
        }
        [DataMember()]
        public virtual int Value
        {
            get;
            set;
        }
        [DataMember()]
        public virtual bool IsUnlimited
        {
            get;
            set;
        }

        /// <summary>
        /// Plain casts in both directions with no range check. A stored CounterType that matches no
        /// named LicenseCounterType member still converts, for example 42 reads back as
        /// (LicenseCounterType)42. Only CounterType carries DataMember, so this enum view is not
        /// serialized on its own.
        /// </summary>
        public LicenseCounterType CounterTypeEnum 
        {
            get
            {
                return (LicenseCounterType)this.CounterType;
            }

            set
            {
                this.CounterType = (int)value;
            }
        }

        /// <summary>
        /// Same text form of Id as License.RecordId, for IAuditable use.
        /// </summary>
        public string RecordId
        {
            get
            {
                return Id.ToString();
            }
        }
    }

    /// <summary>
    /// Named lookup table with a row count and creation and modification audit fields. It owns
    /// LookupTablesReference rows that link it to surveys and LookupTablesTranslatableColumnText
    /// rows holding column texts.
    /// </summary>
    [DataContract()]
    public class LookupTable
    {
        [DataMember()]
        private ICollection<LookupTablesReference> _lookupTablesReferences;
        [DataMember()]
        private ICollection<LookupTablesTranslatableColumnText> _lookupTablesTranslatableColumnTexts;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
        [DataMember()]
        public virtual int RowCount
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<DateTime> CreationDate
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<DateTime> ModificationDate
        {
            get;
            set;
        }
        /// <summary>
        /// Created on first read with FixupLookupTablesReferences attached. The setter moves that
        /// handler from the old FixupCollection to the new one.
        /// </summary>
        public virtual ICollection<LookupTablesReference> LookupTablesReferences
        {
            get
            {
                if (_lookupTablesReferences == null)
                {
                    var newCollection = new FixupCollection<LookupTablesReference>();
                    newCollection.CollectionChanged += FixupLookupTablesReferences;
                    _lookupTablesReferences = newCollection;
                }
                return _lookupTablesReferences;
            }
            set
            {
                if (!object.ReferenceEquals(_lookupTablesReferences, value))
                {
                    var previousValue = _lookupTablesReferences as FixupCollection<LookupTablesReference>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupLookupTablesReferences;
                    }
                    _lookupTablesReferences = value;
                    var newValue = value as FixupCollection<LookupTablesReference>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupLookupTablesReferences;
                    }
                }
            }
        }
        /// <summary>
        /// Same lazy creation and handler swap for the column-text collection.
        /// </summary>
        public virtual ICollection<LookupTablesTranslatableColumnText> LookupTablesTranslatableColumnTexts
        {
            get
            {
                if (_lookupTablesTranslatableColumnTexts == null)
                {
                    var newCollection = new FixupCollection<LookupTablesTranslatableColumnText>();
                    newCollection.CollectionChanged += FixupLookupTablesTranslatableColumnTexts;
                    _lookupTablesTranslatableColumnTexts = newCollection;
                }
                return _lookupTablesTranslatableColumnTexts;
            }
            set
            {
                if (!object.ReferenceEquals(_lookupTablesTranslatableColumnTexts, value))
                {
                    var previousValue = _lookupTablesTranslatableColumnTexts as FixupCollection<LookupTablesTranslatableColumnText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupLookupTablesTranslatableColumnTexts;
                    }
                    _lookupTablesTranslatableColumnTexts = value;
                    var newValue = value as FixupCollection<LookupTablesTranslatableColumnText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupLookupTablesTranslatableColumnTexts;
                    }
                }
            }
        }

        /// <summary>
        /// Added references get LookupTable set to this table. Through the reference's own fixup,
        /// that also sets its LookupTable_Id to this table's Id. Removed references are cleared
        /// only if they still point here.
        /// </summary>
        private void FixupLookupTablesReferences(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (LookupTablesReference item in e.NewItems)
                {
                    item.LookupTable = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (LookupTablesReference item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.LookupTable, this))
                    {
                        item.LookupTable = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the references handler, applied through the texts' LookupTables property.
        /// </summary>
        private void FixupLookupTablesTranslatableColumnTexts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (LookupTablesTranslatableColumnText item in e.NewItems)
                {
                    item.LookupTables = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (LookupTablesTranslatableColumnText item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.LookupTables, this))
                    {
                        item.LookupTables = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Link row between one LookupTable and one Survey, with a key and reference pair for each. The
    /// two pairs are synchronized independently.
    /// </summary>
    [DataContract()]
    public class LookupTablesReference
    {
        [DataMember()]
        private int _lookupTable_Id;
        [DataMember()]
        private int _survey_Id;
        private LookupTable _lookupTable;
        private Survey _survey;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        public virtual int LookupTable_Id
        {
            get
            {
                return _lookupTable_Id;
            }
            set
            {
                // A changed LookupTable_Id detaches a table whose Id differs, then stores the key.
                if (_lookupTable_Id != value)
                {
                    if (this.LookupTable != null && this.LookupTable.Id != value)
                    {
                        this.LookupTable = null;
                    }
                    _lookupTable_Id = value;
                }
            }
        }
        public virtual int Survey_Id
        {
            get
            {
                return _survey_Id;
            }
            set
            {
                // A changed Survey_Id detaches a survey whose Id differs, then stores the key.
                if (_survey_Id != value)
                {
                    if (this.Survey != null && this.Survey.Id != value)
                    {
                        this.Survey = null;
                    }
                    _survey_Id = value;
                }
            }
        }
        public virtual LookupTable LookupTable
        {
            get
            {
                return _lookupTable;
            }
            set
            {
                if (!object.ReferenceEquals(_lookupTable, value))
                {
                    LookupTable previousValue = _lookupTable;
                    _lookupTable = value;
                    FixupLookupTable(previousValue);
                }
            }
        }
        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                if (!object.ReferenceEquals(_survey, value))
                {
                    Survey previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }

        /// <summary>
        /// Trace: a new reference with LookupTable_Id 0 assigned to a table with Id 12 is added to
        /// that table's LookupTablesReferences. Then LookupTable_Id = 12 runs and keeps the table
        /// because its Id matches. If that add raises CollectionChanged, the table's handler
        /// assigns this same table back, which the ReferenceEquals check in the setter ignores.
        /// </summary>
        private void FixupLookupTable(LookupTable previousValue)
        {
            if (previousValue != null && previousValue.LookupTablesReferences.Contains(this))
            {
                previousValue.LookupTablesReferences.Remove(this);
            }

            if (this.LookupTable != null)
            {
                if (!this.LookupTable.LookupTablesReferences.Contains(this))
                {
                    this.LookupTable.LookupTablesReferences.Add(this);
                }
                if (LookupTable_Id != this.LookupTable.Id)
                {
                    LookupTable_Id = this.LookupTable.Id;
                }
            }
        }

        /// <summary>
        /// Same sequence against the survey's LookupTablesReferences and Survey_Id. A null survey
        /// only removes the row from the old survey's collection.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (previousValue != null && previousValue.LookupTablesReferences.Contains(this))
            {
                previousValue.LookupTablesReferences.Remove(this);
            }

            if (this.Survey != null)
            {
                if (!this.Survey.LookupTablesReferences.Contains(this))
                {
                    this.Survey.LookupTablesReferences.Add(this);
                }
                if (Survey_Id != this.Survey.Id)
                {
                    Survey_Id = this.Survey.Id;
                }
            }
        }
    }

    /// <summary>
    /// Text for one column of a lookup table in one language, linked to its table through
    /// LookupTable_Id and the LookupTables reference.
    /// </summary>
    [DataContract()]
    public class LookupTablesTranslatableColumnText
    {
        [DataMember()]
        private int _lookupTable_Id;
        private LookupTable _lookupTables;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        public virtual int LookupTable_Id
        {
            get
            {
                return _lookupTable_Id;
            }
            set
            {
                // A changed key detaches a LookupTables reference whose Id differs, then stores
                // the key.
                if (_lookupTable_Id != value)
                {
                    if (LookupTables != null && LookupTables.Id != value)
                    {
                        LookupTables = null;
                    }
                    _lookupTable_Id = value;
                }
            }
        }
        [DataMember()]
        public virtual string ColumnName
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Language
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Text
        {
            get;
            set;
        }
        public virtual LookupTable LookupTables
        {
            get
            {
                return _lookupTables;
            }
            set
            {
                if (!object.ReferenceEquals(_lookupTables, value))
                {
                    LookupTable previousValue = _lookupTables;
                    _lookupTables = value;
                    FixupLookupTables(previousValue);
                }
            }
        }

        /// <summary>
        /// Moves this text between the tables' LookupTablesTranslatableColumnTexts collections and
        /// copies the table's Id into LookupTable_Id. A null table leaves the key as it was.
        /// </summary>
        private void FixupLookupTables(LookupTable previousValue)
        {
            if (previousValue != null && previousValue.LookupTablesTranslatableColumnTexts.Contains(this))
            {
                previousValue.LookupTablesTranslatableColumnTexts.Remove(this);
            }

            if (LookupTables != null)
            {
                if (!LookupTables.LookupTablesTranslatableColumnTexts.Contains(this))
                {
                    LookupTables.LookupTablesTranslatableColumnTexts.Add(this);
                }
                if (LookupTable_Id != LookupTables.Id)
                {
                    LookupTable_Id = LookupTables.Id;
                }
            }
        }
    }

    /// <summary>
    /// Category that groups MultimediaFile items under a ContextId. Its file collection field has
    /// no DataMember attribute, so only Id, ContextId and Name are serialized.
    /// </summary>
    [DataContract()]
    public class MultimediaCategory
    {
        private ICollection<MultimediaFile> _vMM_File;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual int ContextId
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Created on first read with FixupVMM_File attached. The setter moves the handler to a new
        /// FixupCollection and leaves any other collection type unwatched.
        /// </summary>
        public virtual ICollection<MultimediaFile> VMM_File
        {
            get
            {
                if (_vMM_File == null)
                {
                    var newCollection = new FixupCollection<MultimediaFile>();
                    newCollection.CollectionChanged += FixupVMM_File;
                    _vMM_File = newCollection;
                }
                return _vMM_File;
            }
            set
            {
                if (!object.ReferenceEquals(_vMM_File, value))
                {
                    var previousValue = _vMM_File as FixupCollection<MultimediaFile>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVMM_File;
                    }
                    _vMM_File = value;
                    var newValue = value as FixupCollection<MultimediaFile>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVMM_File;
                    }
                }
            }
        }

        /// <summary>
        /// Added files get VMM_Category = this. A removed file whose category is still this one
        /// gets null, which through the file's fixup also sets its CategoryId to null.
        /// </summary>
        private void FixupVMM_File(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MultimediaFile item in e.NewItems)
                {
                    item.VMM_Category = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (MultimediaFile item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.VMM_Category, this))
                    {
                        item.VMM_Category = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Media file with a required media type and an optional category. Unlike the other classes
    /// here, clearing the category reference also clears its nullable CategoryId. The _settingFK
    /// flag keeps that rule from firing while a key setter is the one detaching the reference.
    /// </summary>
    [DataContract()]
    public class MultimediaFile
    {
        [DataMember()]
        private int _mediaTypeId;
        [DataMember()]
        private Nullable<int> _categoryId;
        private MultimediaCategory _vMM_Category;
        private MultimediaType _vMM_MediaType;
        /// <summary>
        /// True only while the MediaTypeId or CategoryId setter runs; the try/finally puts it back
        /// to false even if a step throws. FixupVMM_Category reads it to tell a reference cleared
        /// by a key change from one cleared directly.
        /// </summary>
        private bool _settingFK = false;

        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual int ContextId
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Url
        {
            get;
            set;
        }
        public virtual int MediaTypeId
        {
            get
            {
                return _mediaTypeId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    // A changed MediaTypeId detaches a media type whose Id differs, then stores
                    // the key.
                    if (_mediaTypeId != value)
                    {
                        if (VMM_MediaType != null && VMM_MediaType.Id != value)
                        {
                            VMM_MediaType = null;
                        }
                        _mediaTypeId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        public virtual Nullable<int> CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                try
                {
                    _settingFK = true;
                    // The comparison is on Nullable<int>, so null to 5 and 5 to null both count as
                    // changes. VMM_Category.Id != value is true when value is null, so setting
                    // CategoryId to null detaches any category.
                    if (_categoryId != value)
                    {
                        // Trace: with category 2 attached, CategoryId = 5 clears VMM_Category,
                        // removing the file from category 2's VMM_File. The fixup skips nulling
                        // the key because the flag is set, and _categoryId becomes 5.
                        if (VMM_Category != null && VMM_Category.Id != value)
                        {
                            VMM_Category = null;
                        }
                        _categoryId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        [DataMember()]
        public virtual int QuestionnaireId
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Description
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
        [DataMember()]
        public virtual Nullable<DateTime> CreationDate
        {
            get;
            set;
        }
        /// <summary>
        /// Assigning a different category stores it and calls FixupVMM_Category with the previous
        /// one. The same instance is ignored.
        /// </summary>
        public virtual MultimediaCategory VMM_Category
        {
            get
            {
                return _vMM_Category;
            }
            set
            {
                if (!object.ReferenceEquals(_vMM_Category, value))
                {
                    MultimediaCategory previousValue = _vMM_Category;
                    _vMM_Category = value;
                    FixupVMM_Category(previousValue);
                }
            }
        }
        /// <summary>
        /// Same pattern for the media type reference, handled by FixupVMM_MediaType.
        /// </summary>
        public virtual MultimediaType VMM_MediaType
        {
            get
            {
                return _vMM_MediaType;
            }
            set
            {
                if (!object.ReferenceEquals(_vMM_MediaType, value))
                {
                    MultimediaType previousValue = _vMM_MediaType;
                    _vMM_MediaType = value;
                    FixupVMM_MediaType(previousValue);
                }
            }
        }

        /// <summary>
        /// Moves the file between the categories' VMM_File collections and copies the category Id
        /// into CategoryId. When the reference becomes null through a direct assignment, CategoryId
        /// is cleared too. When a CategoryId change caused the null, the flag skips this so the new
        /// key is kept.
        /// </summary>
        private void FixupVMM_Category(MultimediaCategory previousValue)
        {
            if (previousValue != null && previousValue.VMM_File.Contains(this))
            {
                previousValue.VMM_File.Remove(this);
            }

            if (VMM_Category != null)
            {
                if (!VMM_Category.VMM_File.Contains(this))
                {
                    VMM_Category.VMM_File.Add(this);
                }
                if (CategoryId != VMM_Category.Id)
                {
                    CategoryId = VMM_Category.Id;
                }
            }
            else if (!_settingFK)
            {
                CategoryId = null;
            }
        }

        /// <summary>
        /// Same moves for the media type's VMM_File. A null media type leaves MediaTypeId
        /// unchanged, as there is no null branch here.
        /// </summary>
        private void FixupVMM_MediaType(MultimediaType previousValue)
        {
            if (previousValue != null && previousValue.VMM_File.Contains(this))
            {
                previousValue.VMM_File.Remove(this);
            }

            if (VMM_MediaType != null)
            {
                if (!VMM_MediaType.VMM_File.Contains(this))
                {
                    VMM_MediaType.VMM_File.Add(this);
                }
                if (MediaTypeId != VMM_MediaType.Id)
                {
                    MediaTypeId = VMM_MediaType.Id;
                }
            }
        }
    }

    /// <summary>
    /// Media type owning its files. Unlike MultimediaCategory, its file collection field is marked
    /// as a data member.
    /// </summary>
    [DataContract()]
    public class MultimediaType
    {
        [DataMember()]
        private ICollection<MultimediaFile> _vMM_File;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        [DataMember()]
        public virtual string Name
        {
            get;
            set;
        }
        public virtual ICollection<MultimediaFile> VMM_File
        {
            get
            {
                if (_vMM_File == null)
                {
                    var newCollection = new FixupCollection<MultimediaFile>();
                    newCollection.CollectionChanged += FixupVMM_File;
                    _vMM_File = newCollection;
                }
                return _vMM_File;
            }
            set
            {
                if (!object.ReferenceEquals(_vMM_File, value))
                {
                    var previousValue = _vMM_File as FixupCollection<MultimediaFile>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVMM_File;
                    }
                    _vMM_File = value;
                    var newValue = value as FixupCollection<MultimediaFile>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVMM_File;
                    }
                }
            }
        }

        /// <summary>
        /// Added files get VMM_MediaType = this, whose fixup copies this type's Id into
        /// MediaTypeId. Removed files still pointing here get null, which leaves their MediaTypeId
        /// as it was.
        /// </summary>
        private void FixupVMM_File(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MultimediaFile item in e.NewItems)
                {
                    item.VMM_MediaType = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (MultimediaFile item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.VMM_MediaType, this))
                    {
                        item.VMM_MediaType = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Associates a User with a Survey through two key and reference pairs. The survey side uses
    /// the survey's SurveyContacts collection and the user side the user's Offline_Contact
    /// collection.
    /// </summary>
    [DataContract()]
    public class Offline_Contact
    {
        [DataMember()]
        private int _userId;
        [DataMember()]
        private int _surveyId;
        private Survey _survey;
        private User _user;
    
        [DataMember()]
        public virtual int Id
        {
            get;
            set;
        }
        public virtual int UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                // A changed UserId detaches a User whose Id differs, then stores the key.
                if (_userId != value)
                {
                    if (this.User != null && this.User.Id != value)
                    {
                        this.User = null;
                    }
                    _userId = value;
                }
            }
        }
        public virtual int SurveyId
        {
            get
            {
                return _surveyId;
            }
            set
            {
                // A changed SurveyId detaches a Survey whose Id differs, then stores the key.
                if (_surveyId != value)
                {
                    if (this.Survey != null && this.Survey.Id != value)
                    {
                        this.Survey = null;
                    }
                    _surveyId = value;
                }
            }
        }
        public virtual Survey Survey
        {
            get
            {
                return _survey;
            }
            set
            {
                if (!object.ReferenceEquals(_survey, value))
                {
                    Survey previousValue = _survey;
                    _survey = value;
                    FixupSurvey(previousValue);
                }
            }
        }
        public virtual User User
        {
            get
            {
                return _user;
            }
            set
            {
                if (!object.ReferenceEquals(_user, value))
                {
                    User previousValue = _user;
                    _user = value;
                    FixupUser(previousValue);
                }
            }
        }

        /// <summary>
        /// Moves the contact between the surveys' SurveyContacts collections and copies the
        /// survey's Id into SurveyId. A null survey only removes it from the old one.
        /// </summary>
        private void FixupSurvey(Survey previousValue)
        {
            if (previousValue != null && previousValue.SurveyContacts.Contains(this))
            {
                previousValue.SurveyContacts.Remove(this);
            }

            if (this.Survey != null)
            {
                if (!this.Survey.SurveyContacts.Contains(this))
                {
                    this.Survey.SurveyContacts.Add(this);
                }
                if (SurveyId != this.Survey.Id)
                {
                    SurveyId = this.Survey.Id;
                }
            }
        }

        /// <summary>
        /// Example: reassigning User from user 3 to user 8 removes the contact from user 3's
        /// Offline_Contact, adds it to user 8's and sets UserId to 8. Setting User to null only
        /// removes it and keeps UserId at 3.
        /// </summary>
        private void FixupUser(User previousValue)
        {
            if (previousValue != null && previousValue.Offline_Contact.Contains(this))
            {
                previousValue.Offline_Contact.Remove(this);
            }

            if (this.User != null)
            {
                if (!this.User.Offline_Contact.Contains(this))
                {
                    this.User.Offline_Contact.Add(this);
                }
                if (UserId != this.User.Id)
                {
                    UserId = this.User.Id;
                }
            }
        }
    }
}
