/*
 * Links one user or group to a role; both kinds of id share the single UserOrGroupId field, which
 * is tied to the k_id column.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class RoleAssignment
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [Column(Name = "k_id")]
        public int UserOrGroupId { get; set; }

        [DataMember]
        public int RoleId { get; set; }
    }
}
