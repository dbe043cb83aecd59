/*
 * Describes one screen by id and text, together with the names of its first and last variables.
 */
using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Screen
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string FirstVariable { get; set; }
        [DataMember]
        public string LastVariable { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
