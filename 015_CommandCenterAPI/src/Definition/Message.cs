/*
 * Pairs a numeric id with a text as a minimal serializable message record.
 */
using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Message
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
