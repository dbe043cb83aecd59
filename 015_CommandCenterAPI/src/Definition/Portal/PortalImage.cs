/*
 * Holds one image belonging to a portal as raw bytes in Content, with its own Id and an integer
 * HashKey sent alongside.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Portal
{
    [DataContract]
    public class PortalImage
    {
        [DataMember]
        public int PortalId { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public byte[] Content { get; set; }

        [DataMember]
        public int HashKey { get; set; }
    }
}
