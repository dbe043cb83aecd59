/*
 * Serializable role with an id, a name, a category, a sequence of user or group ids and an IsUse
 * flag.
 */
using CommandCenter.API.Attributes;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class Role
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember,DataTableSearchable]
        public string Name { get; set; }

        [DataMember]
        public string Category { get; set; }

        /// <summary>
        /// A single int sequence holds both users and groups, and nothing in this type tells the
        /// two apart.
        /// </summary>
        [DataMember]
        public IEnumerable<int> UsersOrGroups { get; set; }

        [DataMember]
        public bool IsUse { get; set; }

    }
}
