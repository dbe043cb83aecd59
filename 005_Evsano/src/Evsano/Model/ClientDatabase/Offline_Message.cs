/*
 * Holds one message with its body, sender and creation time, plus the per-user entries in Users.
 * Setting Sender moves the message between users' Offline_Message collections and copies Sender.Id
 * into SenderId, and clearing Sender directly also nulls SenderId. Items added to Users get their
 * Message pointed here, and removed items that still point here are cleared. _settingFK keeps an
 * id change that drops a mismatched Sender from then being reset to null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class Offline_Message
    {
    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Body
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	private Nullable<int> _senderId;
    	public virtual Nullable<int> SenderId
    	{
    		get { return _senderId; }
    		set
    		{
    			try
    			{
    				// Example: Sender has Id 10 and SenderId is set to 12; Sender is dropped with
    				// the flag up, FixupSender skips its null write, and SenderId ends as 12.
    				_settingFK = true;
    				if (_senderId != value)
    				{
    					if (Sender != null && Sender.Id != value)
    					{
    						Sender = null;
    					}
    					_senderId = value;
    				}
    			}
    			finally
    			{
    				_settingFK = false;
    			}
    		}
    	}
    
    	[DataMember()]
    	public virtual string SenderName
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual System.DateTime CreatedOn
    	{
    		get;
    		set;
    	}

    	#endregion
    
    	#region Navigation Properties
    
    	private User _sender;
    	public virtual User Sender
    	{
    		get { return _sender; }
    		set
    		{
    			if (!ReferenceEquals(_sender, value))
    			{
    				var previousValue = _sender;
    				_sender = value;
    				FixupSender(previousValue);
    			}
    		}
    	}
    
    	/// <summary>
    	/// The serializer fills this field directly, so a restored collection gets the FixupUsers
    	/// handler only if it later passes through the setter.
    	/// </summary>
    	[DataMember()]
    	private ICollection<Offline_MessageUser> _users;
    	public virtual ICollection<Offline_MessageUser> Users
    	{
    		get
    		{
    			if (_users == null)
    			{
    				var newCollection = new FixupCollection<Offline_MessageUser>();
    				newCollection.CollectionChanged += FixupUsers;
    				_users = newCollection;
    			}
    			return _users;
    		}
    		set
    		{
    			if (!ReferenceEquals(_users, value))
    			{
    				var previousValue = _users as FixupCollection<Offline_MessageUser>;
    				if (previousValue != null)
    				{
    					previousValue.CollectionChanged -= FixupUsers;
    				}
    				_users = value;
    				var newValue = value as FixupCollection<Offline_MessageUser>;
    				if (newValue != null)
    				{
    					newValue.CollectionChanged += FixupUsers;
    				}
    			}
    		}
    	}

    	#endregion
    
    	#region Association Fixup
    
    	/// <summary>
    	/// Set only inside the SenderId setter; FixupSender reads it to decide whether a null
    	/// Sender should also null the id.
    	/// </summary>
    	private bool _settingFK = false;
    
    	private void FixupSender(User previousValue)
    	{
    		if (previousValue != null && previousValue.Offline_Message.Contains(this))
    		{
    			previousValue.Offline_Message.Remove(this);
    		}
    
    		if (Sender != null)
    		{
    			if (!Sender.Offline_Message.Contains(this))
    			{
    				Sender.Offline_Message.Add(this);
    			}
    			if (SenderId != Sender.Id)
    			{
    				SenderId = Sender.Id;
    			}
    		}
    		else if (!_settingFK)
    		{
    			SenderId = null;
    		}
    	}
    	private void FixupUsers(object sender, NotifyCollectionChangedEventArgs e)
    	{
    		if (e.NewItems != null)
    		{
    			foreach (Offline_MessageUser item in e.NewItems)
    			{
    				// The item's own FixupMessage then finds this message's Users already holding
    				// it and only aligns its MessageId.
    				item.Message = this;
    			}
    		}
    
    		if (e.OldItems != null)
    		{
    			foreach (Offline_MessageUser item in e.OldItems)
    			{
    				if (ReferenceEquals(item.Message, this))
    				{
    					item.Message = null;
    				}
    			}
    		}
    	}

    	#endregion
    
    }
}
