/*
 * Link entity joining a DeviceUser and a DeviceUserPanel, each through an integer id and an object
 * reference. Setting a reference removes this link from the old owner's collection, adds it to the
 * new owner's collection if absent, and copies the owner's Id. Setting an id to a value that
 * differs from the attached owner's Id drops that owner. Together with the owners' collection
 * handlers, this keeps the collection, the reference and the id consistent from either side.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    using System.Linq;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class DeviceUserPanelist
    {
        /// <summary>
        /// Both id fields are serialized directly, bypassing the setters that drop a mismatched
        /// reference.
        /// </summary>
        [DataMember]
        private int _deviceUsersId;

        [DataMember]
        private int _deviceUserPanelsId;

        [DataMember]
        public virtual int Id { get; set; }

        /// <summary>
        /// Writing the same value does nothing. A new value that differs from the attached
        /// DeviceUser's Id first nulls the reference, whose fixup removes this link from that
        /// user's collection. Example: attached to user 5, setting 8 leaves DeviceUser null and the
        /// id 8.
        /// </summary>
        public virtual int DeviceUsersId
        {
            get
            {
                return this._deviceUsersId;
            }
            set
            {
                if (this._deviceUsersId != value)
                {
                    if (this.DeviceUser != null && this.DeviceUser.Id != value)
                    {
                        this.DeviceUser = null;
                    }
                    this._deviceUsersId = value;
                }
            }
        }

        /// <summary>
        /// Same rule as DeviceUsersId, paired with DeviceUserPanel.
        /// </summary>
        public virtual int DeviceUserPanelsId
        {
            get
            {
                return this._deviceUserPanelsId;
            }
            set
            {
                if (this._deviceUserPanelsId != value)
                {
                    if (this.DeviceUserPanel != null && this.DeviceUserPanel.Id != value)
                    {
                        this.DeviceUserPanel = null;
                    }
                    this._deviceUserPanelsId = value;
                }
            }
        }

        [DataMember]
        public virtual Nullable<int> PanelistId { get; set; }

        /// <summary>
        /// The field is written before FixupDeviceUserPanel runs. When the panel's handler reacts
        /// by assigning this same panel back, the setter sees an identical reference and stops,
        /// which ends the recursion.
        /// </summary>
        public virtual DeviceUserPanel DeviceUserPanel
        {
            get
            {
                return this._deviceUserPanel;
            }
            set
            {
                if (!ReferenceEquals(this._deviceUserPanel, value))
                {
                    var previousValue = this._deviceUserPanel;
                    this._deviceUserPanel = value;
                    FixupDeviceUserPanel(previousValue);
                }
            }
        }
        private Model.EvsanoDatabase.DeviceUserPanel _deviceUserPanel;

        public virtual DeviceUser DeviceUser
        {
            get
            {
                return this._deviceUser;
            }
            set
            {
                if (!ReferenceEquals(this._deviceUser, value))
                {
                    var previousValue = this._deviceUser;
                    this._deviceUser = value;
                    FixupDeviceUser(previousValue);
                }
            }
        }
        private Model.EvsanoDatabase.DeviceUser _deviceUser;

        /// <summary>
        /// Trace for moving a link from panel A (Id 1) to panel B (Id 2). The link is removed from
        /// A's collection. A's handler leaves it alone because it no longer points at A. It is then
        /// added to B's collection if missing, and DeviceUserPanelsId becomes 2. The Contains check
        /// stops a second add when the link is already in B's collection.
        /// </summary>
        private void FixupDeviceUserPanel(DeviceUserPanel previousValue)
        {
            if (previousValue != null && previousValue.DeviceUserPanelists.Contains(this))
            {
                previousValue.DeviceUserPanelists.Remove(this);
            }

            if (this.DeviceUserPanel != null)
            {
                if (!this.DeviceUserPanel.DeviceUserPanelists.Contains(this))
                {
                    this.DeviceUserPanel.DeviceUserPanelists.Add(this);
                }
                if (this.DeviceUserPanelsId != this.DeviceUserPanel.Id)
                {
                    this.DeviceUserPanelsId = this.DeviceUserPanel.Id;
                }
            }
        }

        /// <summary>
        /// Same steps as FixupDeviceUserPanel, applied to the DeviceUser side and DeviceUsersId.
        /// </summary>
        private void FixupDeviceUser(DeviceUser previousValue)
        {
            if (previousValue != null && previousValue.DeviceUserPanelists.Contains(this))
            {
                previousValue.DeviceUserPanelists.Remove(this);
            }

            if (this.DeviceUser != null)
            {
                if (!this.DeviceUser.DeviceUserPanelists.Contains(this))
                {
                    this.DeviceUser.DeviceUserPanelists.Add(this);
                }
                if (this.DeviceUsersId != this.DeviceUser.Id)
                {
                    this.DeviceUsersId = this.DeviceUser.Id;
                }
            }
        }
    }
}
