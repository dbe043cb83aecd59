/*
 * Holds a company's name, primary contact details, modification date and optional external id as
 * data-contract members, plus a PortalUsers collection that carries no DataMember attribute and so
 * is not serialized. The collection keeps each portal user's Company reference in step with it.
 * Adding a user sets that user's Company to this instance, and removing one clears the reference
 * if it still points here. This linking only happens while the collection is a FixupCollection,
 * whose change events FixupPortalUsers handles.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class Company
    {
        private ICollection<PortalUser> _portalUsers;

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual string PrimaryContactFirstName { get; set; }

        [DataMember]
        public virtual string PrimaryContactLastName { get; set; }

        [DataMember]
        public virtual string PrimaryContactEmail { get; set; }

        [DataMember]
        public virtual string PrimaryContactPhoneNumber { get; set; }

        [DataMember]
        public virtual DateTime ModifiedDate { get; set; }

        [DataMember]
        public virtual int? ExternalId { get; set; }

        public virtual ICollection<PortalUser> PortalUsers
        {
            get
            {
                // The collection is created lazily on first read with the fixup handler already
                // attached, so the getter never returns null.
                if (this._portalUsers == null)
                {
                    var newCollection = new FixupCollection<PortalUser>();
                    newCollection.CollectionChanged += this.FixupPortalUsers;
                    this._portalUsers = newCollection;
                }
                return this._portalUsers;
            }
            set
            {
                // Assigning the same instance again is skipped, which avoids attaching the handler
                // a second time.
                if (!ReferenceEquals(this._portalUsers, value))
                {
                    var previousValue = this._portalUsers as FixupCollection<PortalUser>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= this.FixupPortalUsers;
                    }
                    this._portalUsers = value;
                    // A collection of any other type is stored but not watched, so adding or
                    // removing users through it does not update their Company.
                    var newValue = value as FixupCollection<PortalUser>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += this.FixupPortalUsers;
                    }
                }
            }
        }

        private void FixupPortalUsers(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (PortalUser item in e.NewItems)
                {
                    item.Company = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (PortalUser item in e.OldItems)
                {
                    // This check keeps a user that has already been moved to another company from
                    // being detached from that company.
                    if (ReferenceEquals(item.Company, this))
                    {
                        item.Company = null;
                    }
                }
            }
        }
    }
}
