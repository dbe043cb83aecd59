/*
 * Entity for a device user that holds a collection of DeviceUserPanelist links. A handler on that
 * collection sets each added link's DeviceUser to this object and clears it on removed links.
 * DeviceUserPanelist's own setters then keep its DeviceUsersId matching.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class DeviceUser
    {
        /// <summary>
        /// Serialized directly, so deserialization bypasses the property setter and does not wire
        /// the handler.
        /// </summary>
        [DataMember]
        private ICollection<DeviceUserPanelist> _deviceUserPanelists;

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Email { get; set; }

        [DataMember]
        public virtual string DeviceId { get; set; }

        [DataMember]
        public virtual Nullable<byte> Status { get; set; }

        [DataMember]
        public virtual string ActivationCode { get; set; }

        /// <summary>
        /// The first read creates a FixupCollection with the handler attached, so the getter never
        /// returns null. Assigning a collection moves the handler from the old FixupCollection to
        /// the new one. Items already in the new collection are not touched.
        /// </summary>
        public virtual ICollection<DeviceUserPanelist> DeviceUserPanelists
        {
            get
            {
                if (this._deviceUserPanelists == null)
                {
                    var newCollection = new FixupCollection<Model.EvsanoDatabase.DeviceUserPanelist>();
                    newCollection.CollectionChanged += FixupDeviceUserPanelists;
                    this._deviceUserPanelists = newCollection;
                }
                return this._deviceUserPanelists;
            }
            set
            {
                if (!ReferenceEquals(this._deviceUserPanelists, value))
                {
                    var previousValue = this._deviceUserPanelists as FixupCollection<Model.EvsanoDatabase.DeviceUserPanelist>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupDeviceUserPanelists;
                    }
                    this._deviceUserPanelists = value;
                    var newValue = value as FixupCollection<Model.EvsanoDatabase.DeviceUserPanelist>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupDeviceUserPanelists;
                    }
                }
            }
        }

        /// <summary>
        /// A removed link is cleared only if it still points at this user, so a link already moved
        /// to another user keeps that owner.
        /// </summary>
        private void FixupDeviceUserPanelists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (DeviceUserPanelist item in e.NewItems)
                {
                    item.DeviceUser = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (DeviceUserPanelist item in e.OldItems)
                {
                    if (ReferenceEquals(item.DeviceUser, this))
                    {
                        item.DeviceUser = null;
                    }
                }
            }
        }
    }
}
