/*
 * Scheme is a serializable record of a named scheme owned by a company and a user. It holds its
 * content in the Data string and its Appearance, and can optionally be tied to a project and a
 * module, both nullable.
 */
using CommandCenter.API.Definition.Projects;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Schemes
{
    [DataContract]
    public class Scheme
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int CompanyId { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Data { get; set; }
        [DataMember]
        public Appearance Appearance { get; set; }
        [DataMember]
        public int? ProjectId { get; set; }
        [DataMember]
        public int? ModuleId { get; set; }
        [DataMember]
        public bool CanModify { get; set; }        
    }
}
