/*
 * Pairs a user id with the user's rights as strings.
 */
using Evsano.API.Interfaces;
using System.Collections.Generic;

namespace Evsano.API.Reporting
{
    public class PortalUserRightsDTO
    {
        public int UserId { get; set; }
        public IEnumerable<string> Rights { get; set; }
    }
}
