/*
 * Holds one device record with its owning user and two child collections, and keeps both ends of
 * each link in step in memory. Setting User moves this device between users' Offline_Devices
 * collections and copies the user's Id into UserId. Setting UserId to a different number drops a
 * User whose Id no longer matches. Items added to Respondents or Files get their Device pointed
 * here, and removed items that still point here are cleared. The ReferenceEquals checks in the
 * setters keep the two sides from calling each other without end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class Offline_Device
    {
    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	/// <summary>
    	/// The attribute sits on the backing field, so a data contract serializer reads and writes
    	/// _userId directly and the setter's fixup does not run on that path.
    	/// </summary>
    	[DataMember()]
    	private int _userId;
    	public virtual int UserId
    	{
    		get { return _userId; }
    		set
    		{
    			// Example: User has Id 5 and UserId is set to 7, so User is dropped and the field
    			// becomes 7; setting 7 again returns without touching anything.
    			if (_userId != value)
    			{
    				if (User != null && User.Id != value)
    				{
    					User = null;
    				}
    				_userId = value;
    			}
    		}
    	}
    
    	[DataMember()]
    	public virtual System.Guid OfflineId
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Model
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int Type
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int OS
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string OSVersion
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string AppVersion
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual System.DateTime InstallDate
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual System.DateTime LastUpdate
    	{
    		get;
    		set;
    	}

    	#endregion
    
    	#region Navigation Properties
    
    	[DataMember()]
    	private ICollection<Offline_DeviceRespondent> _respondents;
    	public virtual ICollection<Offline_DeviceRespondent> Respondents
    	{
    		get
    		{
    			// The collection is created lazily on first read with the fixup handler attached,
    			// so callers never get null from this getter.
    			if (_respondents == null)
    			{
    				var newCollection = new FixupCollection<Offline_DeviceRespondent>();
    				newCollection.CollectionChanged += FixupRespondents;
    				_respondents = newCollection;
    			}
    			return _respondents;
    		}
    		set
    		{
    			if (!ReferenceEquals(_respondents, value))
    			{
    				// A plain ICollection that is not a FixupCollection is stored but gets no
    				// handler, so adds and removes on it do not update item.Device.
    				var previousValue = _respondents as FixupCollection<Offline_DeviceRespondent>;
    				if (previousValue != null)
    				{
    					previousValue.CollectionChanged -= FixupRespondents;
    				}
    				_respondents = value;
    				var newValue = value as FixupCollection<Offline_DeviceRespondent>;
    				if (newValue != null)
    				{
    					newValue.CollectionChanged += FixupRespondents;
    				}
    			}
    		}
    	}
    
    	[DataMember()]
    	private ICollection<Offline_DeviceFile> _files;
    	public virtual ICollection<Offline_DeviceFile> Files
    	{
    		get
    		{
    			if (_files == null)
    			{
    				var newCollection = new FixupCollection<Offline_DeviceFile>();
    				newCollection.CollectionChanged += FixupFiles;
    				_files = newCollection;
    			}
    			return _files;
    		}
    		set
    		{
    			if (!ReferenceEquals(_files, value))
    			{
    				var previousValue = _files as FixupCollection<Offline_DeviceFile>;
    				if (previousValue != null)
    				{
    					previousValue.CollectionChanged -= FixupFiles;
    				}
    				_files = value;
    				var newValue = value as FixupCollection<Offline_DeviceFile>;
    				if (newValue != null)
    				{
    					newValue.CollectionChanged += FixupFiles;
    				}
    			}
    		}
    	}
    
    	/// <summary>
    	/// Carries no DataMember, so only the user id travels through serialization, not the User
    	/// object.
    	/// </summary>
    	private User _user;
    	public virtual User User
    	{
    		get { return _user; }
    		set
    		{
    			if (!ReferenceEquals(_user, value))
    			{
    				var previousValue = _user;
    				_user = value;
    				FixupUser(previousValue);
    			}
    		}
    	}

    	#endregion
    
    	#region Association Fixup
    
    	private void FixupUser(User previousValue)
    	{
    		// Removes this device from the old user before adding it to the new one, so it ends up
    		// listed under at most one of the two.
    		if (previousValue != null && previousValue.Offline_Devices.Contains(this))
    		{
    			previousValue.Offline_Devices.Remove(this);
    		}
    
    		if (User != null)
    		{
    			if (!User.Offline_Devices.Contains(this))
    			{
    				User.Offline_Devices.Add(this);
    			}
    			// The value written equals User.Id, so the UserId setter keeps User instead of
    			// clearing it.
    			if (UserId != User.Id)
    			{
    				UserId = User.Id;
    			}
    		}
    	}
    	private void FixupRespondents(object sender, NotifyCollectionChangedEventArgs e)
    	{
    		if (e.NewItems != null)
    		{
    			// If the item pointed elsewhere, setting Device runs its own fixup, which removes
    			// it from the old device and finds it already in this Respondents, so nothing is
    			// added twice.
    			foreach (Offline_DeviceRespondent item in e.NewItems)
    			{
    				item.Device = this;
    			}
    		}
    
    		if (e.OldItems != null)
    		{
    			foreach (Offline_DeviceRespondent item in e.OldItems)
    			{
    				// The ReferenceEquals test leaves alone items that were already moved to
    				// another device.
    				if (ReferenceEquals(item.Device, this))
    				{
    					item.Device = null;
    				}
    			}
    		}
    	}
    	private void FixupFiles(object sender, NotifyCollectionChangedEventArgs e)
    	{
    		if (e.NewItems != null)
    		{
    			foreach (Offline_DeviceFile item in e.NewItems)
    			{
    				item.Device = this;
    			}
    		}
    
    		if (e.OldItems != null)
    		{
    			foreach (Offline_DeviceFile item in e.OldItems)
    			{
    				if (ReferenceEquals(item.Device, this))
    				{
    					item.Device = null;
    				}
    			}
    		}
    	}

    	#endregion
    
    }
}
