/*
 * Describes a portal: its id, name and description, plus two flags, one for whether it is active
 * and one for whether it uses the default theme.
 */
using System.Runtime.Serialization;
namespace CommandCenter.API.Definition.Portal
{
    [DataContract]
    public class Portal
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool UseDefaultTheme { get; set; }
    }
}
