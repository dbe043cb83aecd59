/*
 * Represents a message recipient, identified by email and phone, linked many-to-many to
 * Distribution and RecipientList objects. Each side holds a collection of the other, and this
 * class mirrors its own changes into the far side's Recipients collection. Adding a distribution
 * or list here adds this recipient there, and removing one removes it there. The mirroring runs
 * from CollectionChanged handlers attached to lazily created FixupCollection instances, so it
 * happens only while the collection in use is a FixupCollection carrying the handler.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using Evsano.Model;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class Recipient
    {
        public Recipient()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string Email { get; set; }
    
        [DataMember]
        public virtual string Phone { get; set; }
    
        public virtual ICollection<Distribution> Distributions
        {
            get
            {
                // The collection is created on first read, so the getter never returns null, even
                // after Distributions was assigned null. The handler is attached before the
                // collection is returned, so no change made through it is missed.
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
                // Replacing the collection moves the handler from the old FixupCollection to the
                // new one but leaves the items in both untouched, so the swap itself adds or
                // removes nothing on the far side. A value that is not a FixupCollection gets no
                // handler, and later changes to it are not mirrored.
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
        private ICollection<RecipientList> _recipientLists;

        /// <summary>
        /// This runs on every change to Distributions. NewItems and OldItems are handled
        /// independently, so an event that carries both, such as a replace, updates both the new
        /// and the old distributions.
        /// </summary>
        private void FixupDistributions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Distribution item in e.NewItems)
                {
                    // The Contains test is what lets the two sides call each other without
                    // looping: once this recipient is already on the far side, nothing is added
                    // again.
                    if (!item.Recipients.Contains(this))
                    {
                        item.Recipients.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Distribution item in e.OldItems)
                {
                    // Removal is guarded the same way, so a distribution that has already dropped
                    // this recipient is left as it is.
                    if (item.Recipients.Contains(this))
                    {
                        item.Recipients.Remove(this);
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors RecipientLists changes into each list's Recipients.
        /// RecipientList.FixupRecipients does the reverse, and the Contains tests in both handlers
        /// end the exchange after one round.
        /// </summary>
        private void FixupRecipientLists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RecipientList item in e.NewItems)
                {
                    // Trace: r.RecipientLists.Add(L) reaches here and calls L.Recipients.Add(r).
                    // That raises RecipientList.FixupRecipients, which finds L already in
                    // r.RecipientLists and adds nothing more.
                    if (!item.Recipients.Contains(this))
                    {
                        item.Recipients.Add(this);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (RecipientList item in e.OldItems)
                {
                    // This is guarded so that a list which has already dropped this recipient is
                    // not touched again.
                    if (item.Recipients.Contains(this))
                    {
                        item.Recipients.Remove(this);
                    }
                }
            }
        }
    }
}
