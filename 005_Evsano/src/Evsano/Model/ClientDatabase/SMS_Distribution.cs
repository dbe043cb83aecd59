/*
 * Extends Distribution with SMS settings: the sender number, message body, optional image, send
 * date, batching and waiting values, a status message, an exclusion-list flag, a respondent filter
 * and access-expiration settings. It also owns link records in
 * Distributions_OutgoingSMSConfigurations. Each record added is pointed back at this distribution
 * through its Distributions_SMS_Distributions reference, and each record removed is unlinked only
 * if it still points here. The collection is a FixupCollection created on first read, and its
 * handler moves whenever the property is replaced.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.Model;
    using System.Collections.Specialized;
    
    [DataContract]
    public class SMS_Distribution : Distribution
    {
        /// <summary>
        /// The distribution part of this record, as the code written for the composed model names it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Distribution Distribution => this;

        public SMS_Distribution()
        {
        }
    
        [DataMember]
        public virtual string FromNumber { get; set; }
    
        [DataMember]
        public virtual string Message { get; set; }
    
        [DataMember]
        public virtual string Image { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> SendDate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> BatchSize { get; set; }
    
        [DataMember]
        public virtual Nullable<int> WaitingPeriod { get; set; }
    
        [DataMember]
        public virtual string StatusMessage { get; set; }
    
        [DataMember]
        public virtual bool UseExclusionList { get; set; }
    
        [DataMember]
        public virtual Nullable<int> RespondentFilterId { get; set; }
    
        /// <summary>
        /// RespondentFilterCount is non-nullable, so it holds 0 rather than null when
        /// RespondentFilterId is not set.
        /// </summary>
        [DataMember]
        public virtual int RespondentFilterCount { get; set; }
    
        [DataMember]
        public virtual Nullable<byte> AccessExpiration { get; set; }
    
        [DataMember]
        public virtual string AccessExpirationValue { get; set; }
    
        /// <summary>
        /// The backing field, rather than the property, is the serialized member, so
        /// deserialization assigns it without running the property setter.
        /// </summary>
        [DataMember]
        private ICollection<Distributions_OutgoingSMSConfigurations> _distributions_OutgoingSMSConfigurations;

        public virtual ICollection<Distributions_OutgoingSMSConfigurations> Distributions_OutgoingSMSConfigurations
        {
            get
            {
                // The collection is created on first read with the fixup handler attached, so
                // reading the property always returns a collection.
                if (_distributions_OutgoingSMSConfigurations == null)
                {
                    var newCollection = new FixupCollection<Distributions_OutgoingSMSConfigurations>();
                    newCollection.CollectionChanged += FixupDistributions_OutgoingSMSConfigurations;
                    _distributions_OutgoingSMSConfigurations = newCollection;
                }
                return _distributions_OutgoingSMSConfigurations;
            }
            set
            {
                // Reassigning moves the handler from the old FixupCollection to the new one.
                // Records already in either collection keep their current back-reference, and a
                // value that is not a FixupCollection gets no handler.
                if (!ReferenceEquals(_distributions_OutgoingSMSConfigurations, value))
                {
                    var previousValue = _distributions_OutgoingSMSConfigurations as FixupCollection<Distributions_OutgoingSMSConfigurations>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDistributions_OutgoingSMSConfigurations;
                    }
                    _distributions_OutgoingSMSConfigurations = value;
                    var newValue = value as FixupCollection<Distributions_OutgoingSMSConfigurations>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDistributions_OutgoingSMSConfigurations;
                    }
                }
            }
        }
        /// <summary>
        /// This mirrors changes to the link collection into each record's single back-reference.
        /// Additions and removals are handled in separate passes, so a replace event relinks the
        /// new record and unlinks the old one.
        /// </summary>
        private void FixupDistributions_OutgoingSMSConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Distributions_OutgoingSMSConfigurations item in e.NewItems)
                {
                    // The back-reference is assigned unconditionally, because each link record
                    // points to one distribution rather than holding a collection. A record added
                    // here is therefore taken over even if it pointed elsewhere.
                    item.Distributions_SMS_Distributions = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Distributions_OutgoingSMSConfigurations item in e.OldItems)
                {
                    // The ReferenceEquals guard keeps a record that has already been moved to
                    // another SMS distribution from being unlinked from it.
                    if (ReferenceEquals(item.Distributions_SMS_Distributions, this))
                    {
                        item.Distributions_SMS_Distributions = null;
                    }
                }
            }
        }
    }
}
