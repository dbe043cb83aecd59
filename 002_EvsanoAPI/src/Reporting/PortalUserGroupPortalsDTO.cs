/*
 * Pairs a user group id with the ids of its portals.
 */
using Evsano.API.Interfaces;
using System.Collections.Generic;

namespace Evsano.API.Reporting
{
    public class PortalUserGroupPortalsDTO
    {
        public int GroupId { get; set; }
        public IEnumerable<int> PortalIds { get; set; }
    }
}
