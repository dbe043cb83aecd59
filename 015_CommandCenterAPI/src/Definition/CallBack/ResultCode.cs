using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Definition of a result code
    /// </summary>
    [DataContract]
    public class ResultCode
    {
        /// <summary>
        /// Gets or sets the ID of the result
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "code")]        
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the result
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "CODETEXT")]
        public string Name { get; set; }
    }
}
