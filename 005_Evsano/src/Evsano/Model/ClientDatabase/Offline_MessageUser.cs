/*
 * Holds one user's entry for a message: the read and deleted dates and whether this user sent it.
 * It links to the message through Message and MessageId and to a single User through the property
 * named Users and UserId. Setting either reference moves the entry between the old and new owners'
 * collections and copies the owner's Id. Clearing Users directly also nulls UserId, while
 * MessageId, being an int, keeps its last value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class Offline_MessageUser
    {
    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	private int _messageId;
    	public virtual int MessageId
    	{
    		get { return _messageId; }
    		set
    		{
    			try
    			{
    				_settingFK = true;
    				if (_messageId != value)
    				{
    					if (Message != null && Message.Id != value)
    					{
    						Message = null;
    					}
    					_messageId = value;
    				}
    			}
    			finally
    			{
    				_settingFK = false;
    			}
    		}
    	}
    
    	[DataMember()]
    	private Nullable<int> _userId;
    	public virtual Nullable<int> UserId
    	{
    		get { return _userId; }
    		set
    		{
    			try
    			{
    				_settingFK = true;
    				if (_userId != value)
    				{
    					// Example: Users has Id 7 and UserId is set to null; 7 differs from null,
    					// so Users is dropped, FixupUsers sees the flag and skips its own null
    					// write, and the field becomes null.
    					if (Users != null && Users.Id != value)
    					{
    						Users = null;
    					}
    					_userId = value;
    				}
    			}
    			finally
    			{
    				_settingFK = false;
    			}
    		}
    	}
    
    	[DataMember()]
    	public virtual string UserName
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<System.DateTime> ReadDate
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<System.DateTime> DeletedDate
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual bool IsSender
    	{
    		get;
    		set;
    	}

    	#endregion
    
    	#region Navigation Properties
    
    	private Offline_Message _message;
    	public virtual Offline_Message Message
    	{
    		get { return _message; }
    		set
    		{
    			if (!ReferenceEquals(_message, value))
    			{
    				var previousValue = _message;
    				_message = value;
    				FixupMessage(previousValue);
    			}
    		}
    	}
    
    	/// <summary>
    	/// Users holds a single User, not a collection; FixupUsers keeps this entry listed in that
    	/// user's Offline_MessageUser collection.
    	/// </summary>
    	private User _users;
    	public virtual User Users
    	{
    		get { return _users; }
    		set
    		{
    			if (!ReferenceEquals(_users, value))
    			{
    				var previousValue = _users;
    				_users = value;
    				FixupUsers(previousValue);
    			}
    		}
    	}

    	#endregion
    
    	#region Association Fixup
    
    	private bool _settingFK = false;
    
    	private void FixupMessage(Offline_Message previousValue)
    	{
    		if (previousValue != null && previousValue.Users.Contains(this))
    		{
    			previousValue.Users.Remove(this);
    		}
    
    		if (Message != null)
    		{
    			if (!Message.Users.Contains(this))
    			{
    				Message.Users.Add(this);
    			}
    			if (MessageId != Message.Id)
    			{
    				MessageId = Message.Id;
    			}
    		}
    	}
    
    	private void FixupUsers(User previousValue)
    	{
    		// Removing from the old user first keeps the entry in at most one user's collection at
    		// a time.
    		if (previousValue != null && previousValue.Offline_MessageUser.Contains(this))
    		{
    			previousValue.Offline_MessageUser.Remove(this);
    		}
    
    		if (Users != null)
    		{
    			if (!Users.Offline_MessageUser.Contains(this))
    			{
    				Users.Offline_MessageUser.Add(this);
    			}
    			if (UserId != Users.Id)
    			{
    				UserId = Users.Id;
    			}
    		}
    		else if (!_settingFK)
    		{
    			// Reached only when Users was set to null directly, outside the UserId setter.
    			UserId = null;
    		}
    	}

    	#endregion
    
    }
}
