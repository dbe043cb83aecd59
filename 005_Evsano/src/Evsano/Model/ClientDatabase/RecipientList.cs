/*
 * Represents a named list of recipients, with optional creator and modifier ids and their
 * timestamps, linked many-to-many to Recipient and Distribution objects. Its Recipients handler
 * and Recipient's RecipientLists handler mirror each other, so an add or remove made on either
 * side ends up on both. Its Distributions handler does the same with each Distribution's
 * RecipientLists collection. Both collections are FixupCollection instances created on first read.
 * The mirroring depends on the handler being attached to whichever collection the property
 * currently holds.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using Evsano.Model;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class RecipientList
    {
        public RecipientList()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string Name { get; set; }
    
        /// <summary>
        /// CreatedBy and ModifiedBy are plain nullable ints, with no navigation reference or fixup
        /// attached.
        /// </summary>
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> ModifiedBy { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> ModificationDate { get; set; }
    
        public virtual ICollection<Distribution> Distributions
        {
            get
            {
                // The collection is built lazily with its handler already subscribed, so a first
                // read both creates the collection and starts the mirroring.
                if (_distributions == null)
                {
                    var newCollection = new FixupCollection<Distribution>();
                    newCollection.CollectionChanged += FixupDistributions;
                    _distributions = newCollection;
                }
                return _distributions;
            }
            set
            {
                // Swapping collections moves only the subscription. Items already present in the
                // old or new collection are not mirrored by the swap, and a non-FixupCollection
                // value gets no handler at all.
                if (!ReferenceEquals(_distributions, value))
                {
                    var previousValue = _distributions as FixupCollection<Distribution>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDistributions;
                    }
                    _distributions = value;
                    var newValue = value as FixupCollection<Distribution>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDistributions;
                    }
                }
            }
        }
        private ICollection<Distribution> _distributions;
    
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
        private ICollection<Recipient> _recipients;

        /// <summary>
        /// This mirrors each change to Distributions into the affected distribution's
        /// RecipientLists. Added and removed items are processed separately, so an event carrying
        /// both updates both.
        /// </summary>
        private void FixupDistributions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Distribution item in e.NewItems)
                {
                    // The Contains test keeps the far side from receiving this list twice and lets
                    // the reverse handler stop the round trip.
                    if (!item.RecipientLists.Contains(this))
                    {
                        item.RecipientLists.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Distribution item in e.OldItems)
                {
                    if (item.RecipientLists.Contains(this))
                    {
                        item.RecipientLists.Remove(this);
                    }
                }
            }
        }

        /// <summary>
        /// Trace: list.Recipients.Add(r) reaches here and calls r.RecipientLists.Add(list). That
        /// raises Recipient.FixupRecipientLists, whose Contains test on list.Recipients, which
        /// already holds r, ends the exchange instead of adding r again.
        /// </summary>
        private void FixupRecipients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Recipient item in e.NewItems)
                {
                    if (!item.RecipientLists.Contains(this))
                    {
                        item.RecipientLists.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Recipient item in e.OldItems)
                {
                    // Removal is guarded, so a recipient that has already left this list on its
                    // side is not modified again.
                    if (item.RecipientLists.Contains(this))
                    {
                        item.RecipientLists.Remove(this);
                    }
                }
            }
        }
    }
}
