using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains a dataserver.
    /// </summary>
    [DataContract]
    public class Server
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [DataMember]
        [Column(Name = "ID")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the server name
        /// </summary>
        [DataMember]
        [Column(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the server number
        /// </summary>
        [DataMember]
        [Column(Name = "SrvNo")]
        public string SrvNo { get; set; }
    }
}
