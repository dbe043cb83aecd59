/*
 * Dashboard module entry holding an id, a ParentId, a searchable name and an int Status; ParentId
 * reads 0 when never set.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class DashBoardModule
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public int Status { get; set; }
    }
}
