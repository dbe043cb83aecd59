/*
 * Pairs a user id with the ids of the user's groups.
 */
using Evsano.API.Interfaces;
using System.Collections.Generic;

namespace Evsano.API.Reporting
{
    public class PortalUserUserGroupsDTO
    {
        public int UserId { get; set; }
        public IEnumerable<int> GroupIds { get; set; }
    }
}
