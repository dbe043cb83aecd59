/*
 * Holds one stored token and its secret for a social media type, with no links to other records
 * and no logic beyond its serializable properties.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class OpenAuthToken
    {

    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual byte SocialMediaType
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Token
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string TokenSecret
    	{
    		get;
    		set;
    	}

    	#endregion

    }
}
