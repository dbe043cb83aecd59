/*
 * Group entity that forms one side of a many-to-many link with PortalUser and owns
 * UserOrGroupInPortal entries. Both collections are created lazily as FixupCollection instances.
 * The PortalUsers handler mirrors adds and removes into each user's PortalUserGroups, and the
 * entries handler sets or clears each entry's PortalUserGroup. Only the scalar properties are data
 * members, so neither collection is serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class PortalUserGroup
    {
        
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual string Name { get; set; }
    
        [DataMember]
        public virtual string Description { get; set; }
    
        [DataMember]
        public virtual System.DateTime ModifiedDate { get; set; }
    
        [DataMember]
        public virtual Nullable<int> ExternalId { get; set; }
    	private ICollection<UserOrGroupInPortal> _userOrGroupInPortals;

    	/// <summary>
    	/// Created on first read with FixupUserOrGroupInPortals attached. A replacement gets the
    	/// handler only if it is a FixupCollection, and the previous one is detached so its later
    	/// edits no longer touch entries.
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
    	private ICollection<PortalUser> _portalUsers;
    
    	/// <summary>
    	/// Same lazy creation and handler swap as UserOrGroupInPortals, wired to FixupPortalUsers.
    	/// This is the group side of PortalUser.PortalUserGroups.
    	/// </summary>
    	public virtual ICollection<PortalUser> PortalUsers
    	{
    		get
    	    {
    	        if (_portalUsers == null)
    	        {
    	            var newCollection = new FixupCollection<PortalUser>();
    	            newCollection.CollectionChanged += FixupPortalUsers;
    	            _portalUsers = newCollection;
    	        }
    	        return _portalUsers;
    	    }
    	    set
    	    {
    	        if (!ReferenceEquals(_portalUsers, value))
    	        {
    	            var previousValue = _portalUsers as FixupCollection<PortalUser>;
    	            if (previousValue != null)
    	            {
    	                previousValue.CollectionChanged -= FixupPortalUsers;
    	            }
    	            _portalUsers = value;
    	            var newValue = value as FixupCollection<PortalUser>;
    	            if (newValue != null)
    	            {
    	                newValue.CollectionChanged += FixupPortalUsers;
    	            }
    	        }
    	    }
    	}
    
    	/// <summary>
    	/// Points each added entry at this group. A removed entry is cleared only if it still
    	/// points here, so an entry already moved to another group keeps that link.
    	/// </summary>
    	private void FixupUserOrGroupInPortals(object sender, NotifyCollectionChangedEventArgs e)
    	{
    	    if (e.NewItems != null)
    	    {
    	        foreach (UserOrGroupInPortal item in e.NewItems)
    	        {
    	            item.PortalUserGroup = this;
    	        }
    	    }
                
    	    if (e.OldItems != null)
    	    {
    	        foreach (UserOrGroupInPortal item in e.OldItems)
    	        {
    	            if (ReferenceEquals(item.PortalUserGroup, this))
    	            {
    	                item.PortalUserGroup = null;
    	            }
    	        }
    	    }
    	}
    	
    	/// <summary>
    	/// Mirrors membership into each user's PortalUserGroups, skipping users that already hold
    	/// or already lack this group. Those Contains checks stop this handler and
    	/// PortalUser.FixupPortalUserGroups from adding and removing each other without end.
    	/// </summary>
    	private void FixupPortalUsers(object sender, NotifyCollectionChangedEventArgs e)
    	{
    	    if (e.NewItems != null)
    	    {
    	        foreach (PortalUser item in e.NewItems)
    	        {
    	            if (!item.PortalUserGroups.Contains(this))
    	            {
    	                item.PortalUserGroups.Add(this);
    	            }
    	        }
    	    }
                
    	    if (e.OldItems != null)
    	    {
    	        foreach (PortalUser item in e.OldItems)
    	        {
    	            if (item.PortalUserGroups.Contains(this))
    	            {
    	                item.PortalUserGroups.Remove(this);
    	            }
    	        }
    	    }
    	}
    }
}
