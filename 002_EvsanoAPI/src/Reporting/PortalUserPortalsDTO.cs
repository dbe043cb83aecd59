/*
 * Pairs a user id with the ids of its portals.
 */
using Evsano.API.Interfaces;
using System.Collections.Generic;

namespace Evsano.API.Reporting
{
    public class PortalUserPortalsDTO
    {
        public int UserId { get; set; }
        public IEnumerable<int> PortalIds { get; set; }
    }
}
