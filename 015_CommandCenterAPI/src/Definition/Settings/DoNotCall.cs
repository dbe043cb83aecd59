/*
 * DoNotCall is one do-not-call entry; Phone and RegistrationDate carry DataTableSearchable,
 * CreatedOn does not, and both dates travel as strings.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    [DataContract]
    public class DoNotCall
    {
        [DataMember, DataTableSearchable]
        public string Phone { get; set; }
        [DataMember, DataTableSearchable]
        public string RegistrationDate { get; set; }
        [DataMember]
        public string CreatedOn { get; set; }
    }
}
