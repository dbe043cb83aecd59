/*
 * Keeps a portal user right, which has an Id, a feature name and an external flag, tied to its
 * PortalUser. It holds three things in agreement: the PortalUserId key, the PortalUser reference
 * and that user's PortalUserRights collection. Changing the key drops a reference whose Id
 * differs. Changing the reference moves this right between the old and new users' collections.
 */
using System;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;
namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class PortalUserRight
    {
        #region Primitive Properties
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
        /// <summary>
        /// The DataMember attribute is on the backing field, so serialization reads and writes the
        /// key directly and bypasses the setter's check.
        /// </summary>
        [DataMember]
        private int _portalUserId;
        public virtual int PortalUserId
        {
            get { return _portalUserId; }
            set
            {
                if (_portalUserId != value)
                {
                    // For example, if PortalUser has Id 5 and the key is set to 7, the reference
                    // is cleared first. Clearing it removes this right from that user's
                    // collection, and then the key becomes 7.
                    if (PortalUser != null && PortalUser.Id != value)
                    {
                        PortalUser = null;
                    }
                    _portalUserId = value;
                }
            }
        }
        [DataMember]
        public virtual string FeatureName
        {
            get;
            set;
        }
        [DataMember]
        public virtual bool IsExternal
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
        private PortalUser _portalUser;
        public virtual PortalUser PortalUser
        {
            get { return _portalUser; }
            set
            {
                if (!ReferenceEquals(_portalUser, value))
                {
                    var previousValue = _portalUser;
                    // The field is assigned before the fixup runs, because the fixup reads
                    // PortalUser to find the new owner.
                    _portalUser = value;
                    FixupPortalUser(previousValue);
                }
            }
        }

        #endregion
        #region Association Fixup
    
        private void FixupPortalUser(PortalUser previousValue)
        {
            if (previousValue != null && previousValue.PortalUserRights.Contains(this))
            {
                previousValue.PortalUserRights.Remove(this);
            }
    
            if (PortalUser != null)
            {
                if (!PortalUser.PortalUserRights.Contains(this))
                {
                    PortalUser.PortalUserRights.Add(this);
                }
                if (PortalUserId != PortalUser.Id)
                {
                    PortalUserId = PortalUser.Id;
                }
            }
        }

        #endregion
    }
}
