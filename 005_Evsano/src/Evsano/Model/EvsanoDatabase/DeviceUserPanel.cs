/*
 * Entity for a device-user panel holding a platform byte, a ClientId and an optional PanelId, plus
 * a collection of DeviceUserPanelist links. ClientId and PanelId are plain values with no paired
 * references. The collection's handler makes each added link point back at this panel and detaches
 * removed links.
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
    public class DeviceUserPanel
    {
        /// <summary>
        /// Serialized directly; deserialization does not run the setter that attaches the handler.
        /// </summary>
        [DataMember]
        private ICollection<DeviceUserPanelist> _deviceUserPanelists;

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual byte Platform { get; set; }

        [DataMember]
        public virtual int ClientId { get; set; }

        [DataMember]
        public virtual Nullable<int> PanelId { get; set; }

        /// <summary>
        /// Same lazy-creation and handler-swapping pattern as DeviceUser.DeviceUserPanelists. The
        /// getter never returns null.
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
        /// Added links get this panel. Removed links are cleared only while they still reference
        /// this panel.
        /// </summary>
        private void FixupDeviceUserPanelists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (DeviceUserPanelist item in e.NewItems)
                {
                    item.DeviceUserPanel = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (DeviceUserPanelist item in e.OldItems)
                {
                    if (ReferenceEquals(item.DeviceUserPanel, this))
                    {
                        item.DeviceUserPanel = null;
                    }
                }
            }
        }
    }
}
