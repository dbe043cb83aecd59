/*
 * Data contract for a role: id, name, category, the ids of the users or groups attached to it, and
 * an IsUse flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class RoleDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public IEnumerable<int> UsersOrGroups { get; set; }

        /// <summary>
        /// Starts false unless a caller sets it.
        /// </summary>
        [DataMember]
        public bool IsUse { get; set; } = false;
    }
}
