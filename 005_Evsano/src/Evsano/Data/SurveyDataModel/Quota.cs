/*
 * Holds one quota definition of a project, with criterion text, targets, counters and audit
 * fields, and owns the UserQuota records assigned to it. StatusEnum is an unserialized typed view
 * over the nullable integer Status. UserQuotas is created lazily as a FixupCollection whose
 * CollectionChanged handler sets each added UserQuota's Quota to this object and clears it on
 * removal. This keeps the collection and the back references consistent while items are changed
 * through the collection.
 */
using System.Runtime.Serialization;
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Collections.Specialized;
using Evsano.Model;
using System;
namespace Evsano.Data.SurveyDataModel
{
    /// <summary>
    /// There are no comments for Quota in the schema.
    /// </summary>
    [DataContract]
    public  class Quota
    {
        /// <summary>
        /// The DataMember attribute is on the private field, so serialization writes the collection
        /// directly and bypasses the UserQuotas setter. A collection supplied this way gets no
        /// change handler from that setter.
        /// </summary>
        [DataMember]
        private ICollection<UserQuota> _userQuotas;
    
        /// <summary>
        /// Not a data member, so only Status is serialized; this property only casts in both
        /// directions.
        /// </summary>
        public QuotaStatus StatusEnum
        {
            get
            {
                // Status must have a value, because reading this while Status is null throws
                // InvalidOperationException. The cast does no range check, so a stored 2 reads as
                // (QuotaStatus)2 whether or not QuotaStatus defines that value.
                return (QuotaStatus)Status.Value;
            }
            set
            {
                // Writes the enum's underlying integer, so Status is never null after this setter
                // runs.
                Status = (int)value;
            }
        }

        [DataMember]
        public virtual int QuotaId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int StratumId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Criterion
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Label
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> Status
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastUpdateDateTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> IsOutOfSync
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Variables
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<double> Objective
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> Online
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<double> Frequence
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Used
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Sample
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int IsActive
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Available
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> Unused
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> Inactive
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<double> Todo
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<double> CompletionRate
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<double> Achievement
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int ProjectId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDateTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> ModifiedDateTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string ParserQuery
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string CriterionExpression
        {
            get;
            set;
        }
    
        public virtual ICollection<UserQuota> UserQuotas
        {
            get
            {
                // Creates the collection on first read so callers can add items without a null
                // check, and subscribes the handler before storing it so no change is missed.
                if (_userQuotas == null)
                {
                    var newCollection = new FixupCollection<UserQuota>();
                    newCollection.CollectionChanged += FixupUserQuotas;
                    _userQuotas = newCollection;
                }
                return _userQuotas;
            }
            set
            {
                if (!ReferenceEquals(_userQuotas, value))
                {
                    // The handler moves from the old collection to the new one, so later changes
                    // to a replaced collection no longer touch quota links. A value that is not a
                    // FixupCollection is stored without any handler.
                    var previousValue = _userQuotas as FixupCollection<UserQuota>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupUserQuotas;
                    }
                    _userQuotas = value;
                    var newValue = value as FixupCollection<UserQuota>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserQuotas;
                    }
                }
            }
        }

        private void FixupUserQuotas(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserQuota item in e.NewItems)
                {
                    // Because the handler sets the back reference on add, callers don't need to
                    // assign item.Quota themselves.
                    item.Quota = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (UserQuota item in e.OldItems)
                {
                    // Clears the link only if the removed item still points here, so an item
                    // already reassigned to another quota keeps that link.
                    if (ReferenceEquals(item.Quota, this))
                    {
                        item.Quota = null;
                    }
                }
            }
        }
}
}
