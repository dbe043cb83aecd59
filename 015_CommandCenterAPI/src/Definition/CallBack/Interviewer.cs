using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Defines an Interviewer
    /// </summary>
    [DataContract]
    public class Interviewer
    {
        /// <summary>
        /// Gets or sets the ID of the interviewer
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ID")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the interviewer
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "Name")]
        public string Name { get; set; }
    }
}
