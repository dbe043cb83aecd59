/*
 * Holds one email invitation's settings and sending state (schedule, batching, sender, subject and
 * message overrides, status) and keeps its five child collections linked back to it. Each
 * navigation collection is created lazily as a FixupCollection whose CollectionChanged event is
 * wired to a matching Fixup method. That method writes or clears the back-reference on each added
 * or removed child. The history and reply-to children's own navigation setters add them to these
 * collections in turn, so a link made from either side ends with both sides agreeing. The
 * collections and the two flag properties are serialized through their private backing fields.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;

    /// <summary>
    /// Serialized with a data contract, so only members marked DataMember travel. For Tested,
    /// AnonymizeReplyAddresses and four of the five collections, those members are the private
    /// fields, not the public properties.
    /// </summary>
    [DataContract]
    public class EmailInvitation
    {
        /// <summary>
        /// This field, not the Tested property, carries DataMember, so the serialized member takes
        /// the field's name; the same holds for _anonymizeReplyAddresses.
        /// </summary>
        [DataMember]
        private  bool _tested;
        [DataMember]
        private  bool _anonymizeReplyAddresses;
        [DataMember]
        private ICollection<EmailAttachment> _vEM_EmailAttachment;
        /// <summary>
        /// Left out of the data contract, so a deserialized invitation carries no history entries
        /// and the getter starts an empty collection on first use.
        /// </summary>
        private ICollection<EmailInvitationHistory> _vEM_InvitationHistory;
        [DataMember]
        private ICollection<EmailInvitationReplyToEmail> _vEM_InvitationReplyToEmail;
        [DataMember]
        private ICollection<InvitationTemplateCondition> _templateConditions;
        [DataMember]
        private ICollection<EmailDistribution> _emailDistributions;
    
        /// <summary>
        /// The history and reply-to children copy this value into their InvitationId only at the
        /// moment they are linked, so changing it later does not update children already attached.
        /// </summary>
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int ProjectId { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Description { get; set; }
        [DataMember]
        public virtual Nullable<int> EmailClientId { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> SendDateTime { get; set; }
        [DataMember]
        public virtual string DeliveryThroughput { get; set; }
        [DataMember]
        public virtual Nullable<int> BatchSize { get; set; }
        [DataMember]
        public virtual Nullable<int> WaitingPeriod { get; set; }
        [DataMember]
        public virtual string Status { get; set; }
        [DataMember]
        public virtual string FromName { get; set; }
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate { get; set; }
        [DataMember]
        public virtual Nullable<int> ModifiedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> ModificationDate { get; set; }
        [DataMember]
        public virtual string InvitationType { get; set; }
        [DataMember]
        public virtual Nullable<int> ReminderOfInvitationId { get; set; }
        /// <summary>
        /// Unlike the other reference ids here, this is a non-nullable int, so a value that was
        /// never set reads 0 rather than null.
        /// </summary>
        [DataMember]
        public virtual int RespondentFilterId { get; set; }
        [DataMember]
        public virtual bool UseExclusionList { get; set; }
        [DataMember]
        public virtual string StatusMessage { get; set; }
        [DataMember]
        public virtual Nullable<int> RespondentFilterCount { get; set; }
        [DataMember]
        public virtual string CustomMessage { get; set; }
        [DataMember]
        public virtual string CustomSubject { get; set; }
        [DataMember]
        public virtual string FromEmailAddress { get; set; }
        [DataMember]
        public virtual string EmailCC { get; set; }
        [DataMember]
        public virtual bool UseListUnsubscribeHeader { get; set; }
    
        public virtual bool Tested
        {
            get
            {
                return _tested;
            }
            set
            {
                _tested = value;
            }
        }
    
        public virtual bool AnonymizeReplyAddresses
        {
            get
            {
                return _anonymizeReplyAddresses;
            }
            set
            {
                _anonymizeReplyAddresses = value;
            }
        }

        [DataMember]
        public virtual Nullable<int> DefaultTemplateId { get; set; }
        [DataMember]
        public virtual string DefaultTemplateName { get; set; }

        [DataMember]
        public virtual Nullable<byte> AccessExpiration { get; set; }

        [DataMember]
        public virtual string AccessExpirationValue { get; set; }

        #region Navigation Properties
    
        /// <summary>
        /// Lazily creates a FixupCollection wired to FixupVEM_EmailAttachment, so adding an
        /// attachment through this property also points that attachment's VEM_EmailInvitation at
        /// this invitation.
        /// </summary>
        public virtual ICollection<EmailAttachment> VEM_EmailAttachment
        {
            get
            {
                // Null means no collection has been created or assigned yet, including after a
                // null assignment; creating one here means the getter never returns null.
                if (_vEM_EmailAttachment == null)
                {
                    var newCollection = new FixupCollection<EmailAttachment>();
                    newCollection.CollectionChanged += FixupVEM_EmailAttachment;
                    _vEM_EmailAttachment = newCollection;
                }
                return _vEM_EmailAttachment;
            }
            set
            {
                // Assigning the same instance again does nothing, which keeps the handler from
                // being attached twice.
                if (!ReferenceEquals(_vEM_EmailAttachment, value))
                {
                    // The old collection is unhooked first, so later changes to it no longer touch
                    // children through this invitation.
                    var previousValue = _vEM_EmailAttachment as FixupCollection<EmailAttachment>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_EmailAttachment;
                    }
                    _vEM_EmailAttachment = value;
                    // Only a FixupCollection gets the handler; any other ICollection, such as a
                    // List, is stored as is, and adding to it sets no back-reference. Items
                    // already inside the new collection raise no event, so the assignment does not
                    // update their VEM_EmailInvitation.
                    var newValue = value as FixupCollection<EmailAttachment>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_EmailAttachment;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same lazy creation and handler swap as VEM_EmailAttachment, wired to
        /// FixupVEM_InvitationHistory; EmailInvitationHistory's own setter also adds itself here,
        /// so linking from either side fills this list.
        /// </summary>
        public virtual ICollection<EmailInvitationHistory> VEM_InvitationHistory
        {
            get
            {
                if (_vEM_InvitationHistory == null)
                {
                    var newCollection = new FixupCollection<EmailInvitationHistory>();
                    newCollection.CollectionChanged += FixupVEM_InvitationHistory;
                    _vEM_InvitationHistory = newCollection;
                }
                return _vEM_InvitationHistory;
            }
            set
            {
                if (!ReferenceEquals(_vEM_InvitationHistory, value))
                {
                    var previousValue = _vEM_InvitationHistory as FixupCollection<EmailInvitationHistory>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_InvitationHistory;
                    }
                    _vEM_InvitationHistory = value;
                    var newValue = value as FixupCollection<EmailInvitationHistory>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_InvitationHistory;
                    }
                }
            }
        }
    
        /// <summary>
        /// Wired to FixupVEM_InvitationReplyToEmail; EmailInvitationReplyToEmail rows add
        /// themselves here when their VEM_EmailInvitation is set.
        /// </summary>
        public virtual ICollection<EmailInvitationReplyToEmail> VEM_InvitationReplyToEmail
        {
            get
            {
                if (_vEM_InvitationReplyToEmail == null)
                {
                    var newCollection = new FixupCollection<EmailInvitationReplyToEmail>();
                    newCollection.CollectionChanged += FixupVEM_InvitationReplyToEmail;
                    _vEM_InvitationReplyToEmail = newCollection;
                }
                return _vEM_InvitationReplyToEmail;
            }
            set
            {
                if (!ReferenceEquals(_vEM_InvitationReplyToEmail, value))
                {
                    var previousValue = _vEM_InvitationReplyToEmail as FixupCollection<EmailInvitationReplyToEmail>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_InvitationReplyToEmail;
                    }
                    _vEM_InvitationReplyToEmail = value;
                    var newValue = value as FixupCollection<EmailInvitationReplyToEmail>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_InvitationReplyToEmail;
                    }
                }
            }
        }
    
        /// <summary>
        /// Each condition can sit in two collections at once. FixupTemplateConditions sets the
        /// condition's Invitation, while EmailTemplate.VEM_InvitationTemplates sets Template on the
        /// same object.
        /// </summary>
        public virtual ICollection<InvitationTemplateCondition> TemplateConditions
        {
            get
            {
                if (_templateConditions == null)
                {
                    var newCollection = new FixupCollection<InvitationTemplateCondition>();
                    newCollection.CollectionChanged += FixupTemplateConditions;
                    _templateConditions = newCollection;
                }
                return _templateConditions;
            }
            set
            {
                if (!ReferenceEquals(_templateConditions, value))
                {
                    var previousValue = _templateConditions as FixupCollection<InvitationTemplateCondition>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTemplateConditions;
                    }
                    _templateConditions = value;
                    var newValue = value as FixupCollection<InvitationTemplateCondition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTemplateConditions;
                    }
                }
            }
        }

        /// <summary>
        /// Wired to FixupEmailDistributions, which sets EmailInvitation on each distribution added
        /// here.
        /// </summary>
        public virtual ICollection<EmailDistribution> EmailDistributions
        {
            get
            {
                if (_emailDistributions == null)
                {
                    var newCollection = new FixupCollection<EmailDistribution>();
                    newCollection.CollectionChanged += FixupEmailDistributions;
                    _emailDistributions = newCollection;
                }
                return _emailDistributions;
            }
            set
            {
                if (!ReferenceEquals(_emailDistributions, value))
                {
                    var previousValue = _emailDistributions as FixupCollection<EmailDistribution>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupEmailDistributions;
                    }
                    _emailDistributions = value;
                    var newValue = value as FixupCollection<EmailDistribution>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupEmailDistributions;
                    }
                }
            }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Items in NewItems get this invitation as parent, and items in OldItems lose it. Either
        /// list is null when the change has none, hence the checks. A Reset notification carries
        /// neither list, so it changes no back-reference.
        /// </summary>
        private void FixupVEM_EmailAttachment(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailAttachment item in e.NewItems)
                {
                    // Overwrites whatever invitation the attachment pointed to before.
                    item.VEM_EmailInvitation = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EmailAttachment item in e.OldItems)
                {
                    // Clears the reference only if it still points here, so an item already moved
                    // to another invitation keeps its new parent.
                    if (ReferenceEquals(item.VEM_EmailInvitation, this))
                    {
                        item.VEM_EmailInvitation = null;
                    }
                }
            }
        }
    
        private void FixupVEM_InvitationHistory(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailInvitationHistory item in e.NewItems)
                {
                    // This runs EmailInvitationHistory's setter and its fixup. The entry's
                    // Contains check keeps it from being added a second time, and its InvitationId
                    // is set to this invitation's Id.
                    item.VEM_EmailInvitation = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EmailInvitationHistory item in e.OldItems)
                {
                    if (ReferenceEquals(item.VEM_EmailInvitation, this))
                    {
                        // Because this runs outside an InvitationId assignment, the entry's fixup
                        // also sets its InvitationId to null.
                        item.VEM_EmailInvitation = null;
                    }
                }
            }
        }
    
        private void FixupVEM_InvitationReplyToEmail(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailInvitationReplyToEmail item in e.NewItems)
                {
                    item.VEM_EmailInvitation = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EmailInvitationReplyToEmail item in e.OldItems)
                {
                    if (ReferenceEquals(item.VEM_EmailInvitation, this))
                    {
                        // InvitationId on a reply-to row is a plain int, so clearing the reference
                        // here leaves the old id in place.
                        item.VEM_EmailInvitation = null;
                    }
                }
            }
        }
    
        private void FixupTemplateConditions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (InvitationTemplateCondition item in e.NewItems)
                {
                    // Only Invitation is set from this side; the condition's Template is
                    // maintained by EmailTemplate.
                    item.Invitation = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InvitationTemplateCondition item in e.OldItems)
                {
                    if (ReferenceEquals(item.Invitation, this))
                    {
                        item.Invitation = null;
                    }
                }
            }
        }

        private void FixupEmailDistributions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailDistribution item in e.NewItems)
                {
                    item.EmailInvitation = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (EmailDistribution item in e.OldItems)
                {
                    if (ReferenceEquals(item.EmailInvitation, this))
                    {
                        // As with the other collections, a distribution that already belongs to
                        // another invitation is left pointing there.
                        item.EmailInvitation = null;
                    }
                }
            }
        }

        #endregion    
    }
}
