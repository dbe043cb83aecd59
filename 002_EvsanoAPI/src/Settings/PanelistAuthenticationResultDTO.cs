/*
 * Holds the result of a panelist login: id, status and password expiry.
 */
using Evsano.API.Panel;

namespace Evsano.API.Settings
{
    public class PanelistAuthenticationResultDTO
    {
        public int PanelistId { get; set; }
        public PanelistStatus PanelistStatus { get; set; }
        public bool PanelistHasExpiredPassword { get; set; }
    }
}
