using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    /// <summary>
    /// A Distribution shown as a pop-up, with its prompt text and the labels for its cancel and
    /// link choices.
    /// </summary>
    [DataContract()]
    public class PopUpDistribution
        : Distribution
    {
        /// <summary>
        /// The distribution part of this record, as the code written for the composed model names it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Distribution Distribution => this;

    	#region Primitive Properties
    
    	/// <summary>
    	/// A byte, so only codes 0 to 255 fit.
    	/// </summary>
    	[DataMember()]
    	public virtual byte PopUpType
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int Frequency
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Text
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string CancelText
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string LinkText
    	{
    		get;
    		set;
    	}

    	#endregion

    }
}
