/*
 * User entity whose Company and Portal navigations are kept in step with CompanyId and
 * DefaultPortalId and with the owner's PortalUsers collection. Setting a navigation removes this
 * user from the previous owner's PortalUsers, adds it to the new owner's, and copies the owner's
 * Id into the key. Setting a key clears a navigation whose Id differs, and _settingFK stops the
 * resulting fixup from nulling the key mid-assignment. Rights and link entries are one-to-many
 * children whose handlers point each added item back here. PortalUserGroups is many-to-many and
 * mirrors each change into the group's PortalUsers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections.Specialized;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class PortalUser
    {
        
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string UserName { get; set; }
    
        [DataMember]
        public virtual string Password { get; set; }
    
        [DataMember]
        public virtual string FirstName { get; set; }
    
        [DataMember]
        public virtual string LastName { get; set; }
    
        [DataMember]
        public virtual string Email { get; set; }
    
        [DataMember]
        public virtual Nullable<int> CC3UserId { get; set; }
    
        [DataMember]
        public virtual string Language { get; set; }
    
        [DataMember]
        public virtual string Timezone { get; set; }
    
        [DataMember]
        public virtual string MiddleName { get; set; }
    
        [DataMember]
        public virtual bool Active { get; set; }
    
        [DataMember]
        public virtual System.DateTime ModifiedDate { get; set; }
    	/// <summary>
    	/// The key field is the data member, not the Company object, so serialization carries only
    	/// the company Id.
    	/// </summary>
    	[DataMember]
    	private Nullable<int> _companyId;

    	/// <summary>
    	/// Foreign key for Company. Assigning a value that differs from the linked company's Id
    	/// drops that company, as with Portal's image keys.
    	/// </summary>
    	public virtual Nullable<int> CompanyId
    	{
            get { return _companyId; }
            set
            {
                try
                {
                    // Set so that FixupCompany, run when Company is cleared below, leaves the key
                    // for this setter to assign instead of nulling it.
                    _settingFK = true;
                    if (_companyId != value)
                    {
                        if (Company != null && Company.Id != value)
                        {
                            Company = null;
                        }
                        _companyId = value;
                    }
                }
                finally
                {
                    // Cleared in finally so a throwing Company setter cannot leave the flag set,
                    // which would stop later Company clears from nulling the key.
                    _settingFK = false;
                }
            }
    	}
    	[DataMember]
    	private Nullable<int> _defaultPortalId;

    	/// <summary>
    	/// Key behind the Portal navigation. Assigning a different Id drops the linked portal; that
    	/// runs FixupPortal, which removes this user from the old portal's PortalUsers but adds it
    	/// to no other portal.
    	/// </summary>
    	public virtual Nullable<int> DefaultPortalId
    	{
            get { return _defaultPortalId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_defaultPortalId != value)
                    {
                        if (Portal != null && Portal.Id != value)
                        {
                            Portal = null;
                        }
                        _defaultPortalId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
    	}
    	private Company _company;

    	/// <summary>
    	/// Navigation to the owning company. A change of reference runs FixupCompany.
    	/// </summary>
    	public virtual Company Company
    	{
    	    get { return _company; }
    	    set
    	    {
    	        if (!ReferenceEquals(_company, value))
    	        {
    	            var previousValue = _company;
    	            _company = value;
    	            FixupCompany(previousValue);
    	        }
    	    }
    	}

    	private Portal _portal;

    	/// <summary>
    	/// Navigation behind DefaultPortalId. A change of reference runs FixupPortal, which also
    	/// moves this user between the portals' PortalUsers collections.
    	/// </summary>
    	public virtual Portal Portal
    	{
    	    get { return _portal; }
    	    set
    	    {
    	        if (!ReferenceEquals(_portal, value))
    	        {
    	            var previousValue = _portal;
    	            _portal = value;
    	            FixupPortal(previousValue);
    	        }
    	    }
    	}
    	/// <summary>
    	/// Only the rights field among this class's collections is a data member, so rights are
    	/// serialized with the user while link entries and groups are not.
    	/// </summary>
    	[DataMember]
    	private ICollection<PortalUserRight> _portalUserRights;

    	/// <summary>
    	/// Lazily created as a FixupCollection with FixupPortalUserRights attached. A replacement
    	/// gets the handler only if it is a FixupCollection, and the old collection is detached
    	/// first.
    	/// </summary>
    	public virtual ICollection<PortalUserRight> PortalUserRights
    	{
    	    get
    	    {
    	        if (_portalUserRights == null)
    	        {
    	            var newCollection = new FixupCollection<PortalUserRight>();
    	            newCollection.CollectionChanged += FixupPortalUserRights;
    	            _portalUserRights = newCollection;
    	        }
    	        return _portalUserRights;
    	    }
    	    set
    	    {
    	        if (!ReferenceEquals(_portalUserRights, value))
    	        {
    	            var previousValue = _portalUserRights as FixupCollection<PortalUserRight>;
    	            if (previousValue != null)
    	            {
    	                previousValue.CollectionChanged -= FixupPortalUserRights;
    	            }
    	            _portalUserRights = value;
    	            var newValue = value as FixupCollection<PortalUserRight>;
    	            if (newValue != null)
    	            {
    	                newValue.CollectionChanged += FixupPortalUserRights;
    	            }
    	        }
    	    }
    	}
    
    	private ICollection<UserOrGroupInPortal> _userOrGroupInPortals;
    
    	/// <summary>
    	/// Same lazy creation and handler swap as PortalUserRights, wired to
    	/// FixupUserOrGroupInPortals.
    	/// </summary>
    	public virtual ICollection<UserOrGroupInPortal> UserOrGroupInPortals
    	{
    		get
    	    {
    	        if (_userOrGroupInPortals == null)
    	        {
    	            var newCollection = new FixupCollection<UserOrGroupInPortal>();
    	            newCollection.CollectionChanged += FixupUserOrGroupInPortals;
    	            _userOrGroupInPortals = newCollection;
    	        }
    	        return _userOrGroupInPortals;
    	    }
    	    set
    	    {
    	        if (!ReferenceEquals(_userOrGroupInPortals, value))
    	        {
    	            var previousValue = _userOrGroupInPortals as FixupCollection<UserOrGroupInPortal>;
    	            if (previousValue != null)
    	            {
    	                previousValue.CollectionChanged -= FixupUserOrGroupInPortals;
    	            }
    	            _userOrGroupInPortals = value;
    	            var newValue = value as FixupCollection<UserOrGroupInPortal>;
    	            if (newValue != null)
    	            {
    	                newValue.CollectionChanged += FixupUserOrGroupInPortals;
    	            }
    	        }
    	    }
    	}
    	private ICollection<PortalUserGroup> _portalUserGroups;

    	/// <summary>
    	/// This user's side of the many-to-many link paired with PortalUserGroup.PortalUsers. It
    	/// uses the same lazy creation and handler swap, wired to FixupPortalUserGroups.
    	/// </summary>
    	public virtual ICollection<PortalUserGroup> PortalUserGroups
    	{
    		get
    	    {
    	        if (_portalUserGroups == null)
    	        {
    	            var newCollection = new FixupCollection<PortalUserGroup>();
    	            newCollection.CollectionChanged += FixupPortalUserGroups;
    	            _portalUserGroups = newCollection;
    	        }
    	        return _portalUserGroups;
    	    }
    	    set
    	    {
    	        if (!ReferenceEquals(_portalUserGroups, value))
    	        {
    	            var previousValue = _portalUserGroups as FixupCollection<PortalUserGroup>;
    	            if (previousValue != null)
    	            {
    	                previousValue.CollectionChanged -= FixupPortalUserGroups;
    	            }
    	            _portalUserGroups = value;
    	            var newValue = value as FixupCollection<PortalUserGroup>;
    	            if (newValue != null)
    	            {
    	                newValue.CollectionChanged += FixupPortalUserGroups;
    	            }
    	        }
    	    }
    	}
    
        
        /// <summary>
        /// True only while a key setter runs. It lets FixupCompany and FixupPortal tell a clear
        /// caused by a key change from one made by a caller.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Removes the user from the old company's list, then adds it to the new one's, then syncs
        /// the key. Example: moving from company A to B removes the user from A.PortalUsers, adds
        /// it to B.PortalUsers if absent, and sets CompanyId to B.Id.
        /// </summary>
        private void FixupCompany(Company previousValue)
        {
            if (previousValue != null && previousValue.PortalUsers.Contains(this))
            {
                previousValue.PortalUsers.Remove(this);
            }

            if (Company != null)
            {
                // The Contains check keeps the user from being added a second time when the
                // company's list already holds it.
                if (!Company.PortalUsers.Contains(this))
                {
                    Company.PortalUsers.Add(this);
                }
                if (CompanyId != Company.Id)
                {
                    CompanyId = Company.Id;
                }
            }
            else if (!_settingFK)
            {
                // Nulled only when a caller cleared Company. When CompanyId's setter did the
                // clearing, it stores the new key itself.
                CompanyId = null;
            }
        }

        /// <summary>
        /// Same sequence as FixupCompany, against Portal.PortalUsers and DefaultPortalId. When this
        /// runs from Portal's FixupPortalUsers handler, the user is already in the list, so only
        /// the key is set.
        /// </summary>
        private void FixupPortal(Portal previousValue)
        {
            if (previousValue != null && previousValue.PortalUsers.Contains(this))
            {
                previousValue.PortalUsers.Remove(this);
            }

            if (Portal != null)
            {
                if (!Portal.PortalUsers.Contains(this))
                {
                    Portal.PortalUsers.Add(this);
                }
                if (DefaultPortalId != Portal.Id)
                {
                    DefaultPortalId = Portal.Id;
                }
            }
            else if (!_settingFK)
            {
                DefaultPortalId = null;
            }
        }

        /// <summary>
        /// Points each added right at this user. On removed rights, it clears the user only if the
        /// right still points here, so a right moved to another user keeps its new owner.
        /// </summary>
        private void FixupPortalUserRights(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (PortalUserRight item in e.NewItems)
                {
                    item.PortalUser = this;
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (PortalUserRight item in e.OldItems)
                {
                    if (ReferenceEquals(item.PortalUser, this))
                    {
                        item.PortalUser = null;
                    }
                }
            }
        }
    	
        /// <summary>
        /// Same pattern as FixupPortalUserRights for link entries, using their PortalUser property.
        /// </summary>
        private void FixupUserOrGroupInPortals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserOrGroupInPortal item in e.NewItems)
                {
                    item.PortalUser = this;
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (UserOrGroupInPortal item in e.OldItems)
                {
                    if (ReferenceEquals(item.PortalUser, this))
                    {
                        item.PortalUser = null;
                    }
                }
            }
        }
    	
        /// <summary>
        /// Mirrors group membership into each group's PortalUsers. The Contains checks here and in
        /// PortalUserGroup.FixupPortalUsers end the back-and-forth once both sides hold, or both
        /// lack, the link. Example: adding group G here adds this user to G.PortalUsers, and G's
        /// handler then has nothing left to add.
        /// </summary>
        private void FixupPortalUserGroups(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (PortalUserGroup item in e.NewItems)
                {
                    if (!item.PortalUsers.Contains(this))
                    {
                        item.PortalUsers.Add(this);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (PortalUserGroup item in e.OldItems)
                {
                    if (item.PortalUsers.Contains(this))
                    {
                        item.PortalUsers.Remove(this);
                    }
                }
            }
        }
    }
}
