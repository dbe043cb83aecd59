/*
 * Holds one file record linked to a device and, optionally, to one device respondent, and keeps
 * ids and object references in agreement. Setting Device moves the file between devices' Files
 * collections and copies Device.Id into DeviceId. Setting DeviceRespondent only copies its Id into
 * DeviceRespondentId, or nulls the id when the reference is cleared directly. Both id setters
 * raise _settingFK while they run, so a reference they drop does not wipe the id being written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class Offline_DeviceFile
    {
    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	private int _deviceId;
    	public virtual int DeviceId
    	{
    		get { return _deviceId; }
    		set
    		{
    			try
    			{
    				// The flag is set for the whole setter and reset in finally, so it is false
    				// again even if clearing Device throws.
    				_settingFK = true;
    				if (_deviceId != value)
    				{
    					if (Device != null && Device.Id != value)
    					{
    						Device = null;
    					}
    					_deviceId = value;
    				}
    			}
    			finally
    			{
    				_settingFK = false;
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
    	public virtual Nullable<int> RespondentId
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int SurveyId
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	private Nullable<int> _deviceRespondentId;
    	public virtual Nullable<int> DeviceRespondentId
    	{
    		get { return _deviceRespondentId; }
    		set
    		{
    			try
    			{
    				_settingFK = true;
    				if (_deviceRespondentId != value)
    				{
    					// Example: DeviceRespondent has Id 4 and the id is set to 6; the reference
    					// is dropped, FixupDeviceRespondent sees _settingFK true and skips its
    					// null write, and the field ends up 6.
    					if (DeviceRespondent != null && DeviceRespondent.Id != value)
    					{
    						DeviceRespondent = null;
    					}
    					_deviceRespondentId = value;
    				}
    			}
    			finally
    			{
    				_settingFK = false;
    			}
    		}
    	}
    
    	[DataMember()]
    	public virtual string Filename
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string MediaType
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual bool Uploaded
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int Size
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<int> Length
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string VariableName
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int Matrix
    	{
    		get;
    		set;
    	}

    	#endregion
    
    	#region Navigation Properties
    
    	private Offline_Device _device;
    	public virtual Offline_Device Device
    	{
    		get { return _device; }
    		set
    		{
    			if (!ReferenceEquals(_device, value))
    			{
    				var previousValue = _device;
    				_device = value;
    				FixupDevice(previousValue);
    			}
    		}
    	}
    
    	private Offline_DeviceRespondent _deviceRespondent;
    	public virtual Offline_DeviceRespondent DeviceRespondent
    	{
    		get { return _deviceRespondent; }
    		set
    		{
    			if (!ReferenceEquals(_deviceRespondent, value))
    			{
    				var previousValue = _deviceRespondent;
    				_deviceRespondent = value;
    				FixupDeviceRespondent(previousValue);
    			}
    		}
    	}

    	#endregion
    
    	#region Association Fixup
    
    	/// <summary>
    	/// True only while DeviceId or DeviceRespondentId is being set; FixupDeviceRespondent reads
    	/// it to tell an id change from a direct clearing of DeviceRespondent.
    	/// </summary>
    	private bool _settingFK = false;
    
    	private void FixupDevice(Offline_Device previousValue)
    	{
    		if (previousValue != null && previousValue.Files.Contains(this))
    		{
    			previousValue.Files.Remove(this);
    		}
    
    		if (Device != null)
    		{
    			if (!Device.Files.Contains(this))
    			{
    				Device.Files.Add(this);
    			}
    			// DeviceId is an int, so clearing Device leaves the last id in place; there is no
    			// null to write.
    			if (DeviceId != Device.Id)
    			{
    				DeviceId = Device.Id;
    			}
    		}
    	}
    
    	private void FixupDeviceRespondent(Offline_DeviceRespondent previousValue)
    	{
    		if (DeviceRespondent != null)
    		{
    			if (DeviceRespondentId != DeviceRespondent.Id)
    			{
    				DeviceRespondentId = DeviceRespondent.Id;
    			}
    		}
    		else if (!_settingFK)
    		{
    			// Reached only when DeviceRespondent was set to null directly, so the nullable id
    			// follows the reference to empty.
    			DeviceRespondentId = null;
    		}
    	}

    	#endregion
    
    }
}
