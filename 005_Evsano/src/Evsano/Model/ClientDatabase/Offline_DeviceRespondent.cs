/*
 * Holds one respondent record gathered on a device, tied to one device and one survey. Setting
 * Device moves the record between devices' Respondents collections and copies Device.Id into
 * DeviceId. Setting Survey only copies Survey.Id into SurveyId, and no collection on the survey is
 * updated. Changing either id to a number that differs from the linked object's Id drops that
 * object, and since neither id is nullable, clearing a reference leaves the last id in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class Offline_DeviceRespondent
    {
    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	/// <summary>
    	/// Serialized through the field, so restoring the id this way does not touch Device.
    	/// </summary>
    	[DataMember()]
    	private int _deviceId;
    	public virtual int DeviceId
    	{
    		get { return _deviceId; }
    		set
    		{
    			// Example: Device has Id 3 and DeviceId is set to 8; Device becomes null, which
    			// also removes this record from that device's Respondents, then the field is set
    			// to 8.
    			if (_deviceId != value)
    			{
    				if (Device != null && Device.Id != value)
    				{
    					Device = null;
    				}
    				_deviceId = value;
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
    	private int _surveyId;
    	public virtual int SurveyId
    	{
    		get { return _surveyId; }
    		set
    		{
    			if (_surveyId != value)
    			{
    				if (Survey != null && Survey.Id != value)
    				{
    					Survey = null;
    				}
    				_surveyId = value;
    			}
    		}
    	}
    
    	[DataMember()]
    	public virtual string Phone
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Language
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Email
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string TimeZone
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<double> Latitude
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<double> Longitude
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int Disposition
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<System.DateTime> StartDate
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<System.DateTime> ModifiedOn
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<System.DateTime> SyncedDate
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
    	public virtual Nullable<System.DateTime> PurgeDate
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string FirstAnsweredQuestion
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string LastAnsweredQuestion
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual Nullable<System.DateTime> LastActivity
    	{
    		get;
    		set;
    	}

    	#endregion
    
    	#region Navigation Properties
    
    	/// <summary>
    	/// Not a data member, so a serialized record carries the device id but no Device object.
    	/// </summary>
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
    
    	private Survey _survey;
    	public virtual Survey Survey
    	{
    		get { return _survey; }
    		set
    		{
    			if (!ReferenceEquals(_survey, value))
    			{
    				var previousValue = _survey;
    				_survey = value;
    				FixupSurvey(previousValue);
    			}
    		}
    	}

    	#endregion
    
    	#region Association Fixup
    
    	private void FixupDevice(Offline_Device previousValue)
    	{
    		// When the old collection raises CollectionChanged, its handler finds Device already
    		// changed away from it and leaves it as is.
    		if (previousValue != null && previousValue.Respondents.Contains(this))
    		{
    			previousValue.Respondents.Remove(this);
    		}
    
    		if (Device != null)
    		{
    			if (!Device.Respondents.Contains(this))
    			{
    				Device.Respondents.Add(this);
    			}
    			// The assigned value equals Device.Id, so the DeviceId setter keeps Device instead
    			// of clearing it.
    			if (DeviceId != Device.Id)
    			{
    				DeviceId = Device.Id;
    			}
    		}
    	}
    
    	private void FixupSurvey(Survey previousValue)
    	{
    		// Only the id is synchronized; the record is not added to any collection on the
    		// survey.
    		if (Survey != null && SurveyId != Survey.Id)
    		{
    			SurveyId = Survey.Id;
    		}
    	}

    	#endregion
    
    }
}
