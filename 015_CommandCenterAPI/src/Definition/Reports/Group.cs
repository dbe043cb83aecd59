/*
 * Defines a group with an id, name and description, plus GroupPortals, which lists the ids of the
 * portals tied to one group.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace CommandCenter.API.Definition.Reports
{
    [DataContract]
    public class Group
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    [DataContract]
    public class GroupPortals
    {
        [DataMember]
        public int GroupId { get; set; }

        /// <summary>
        /// Carries no ordering or uniqueness rule; it is whatever sequence the sender supplies.
        /// </summary>
        [DataMember]
        public IEnumerable<int> PortalIds { get; set; }
    }
}
