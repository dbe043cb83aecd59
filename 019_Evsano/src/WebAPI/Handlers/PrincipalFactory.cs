/*
 * Builds the principal for an authorization ticket, choosing by role which record to check and
 * which identity to attach. Panelists need an active panelist record. Interviewers need an active
 * user whose stored API token matches the ticket's or is empty, and a ticket that has not expired.
 * They also need API access, mobile access on an offline path, or a user-controller path. Any
 * other role gets null. The remaining methods build anonymous, local-host or system principals
 * carrying the ticket's roles.
 */
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Extensions;
using Evsano.Framework.Security;
using System;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace Evsano.WebAPI.Handlers {
    public class PrincipalFactory {
        /// <summary>
        /// Matches paths ending in /users/user, /users/user/ or /users/user/ plus digits, such as
        /// "/api/users/user/42", which the interviewer branch admits without the API-access
        /// permission.
        /// </summary>
        private readonly Regex userControllerRegex = new Regex(@"/users/user(/(\d+)?)?$", RegexOptions.IgnoreCase);
        #region methods

        public virtual IPrincipal FromTicket(AuthorizationTicket ticket, string path) {
            IPrincipal principal = null;

            // Panelist is tested first, so a ticket with both roles is handled only as a panelist.
            if (ticket.HasRole(SecurityRole.Panelist)) {
                var panelist = DataContext.Current.Panelist.GetPanelist(ticket.UserId, false, true);
                if (panelist != null && panelist.Status == API.Panel.PanelistStatus.Active) {
                    // Panelist identities always use UTC as their time zone.
                    principal = new GenericPrincipal(new AuthenticatedIdentity(ticket.ClientId, ticket.UserId, panelist.UserName, TimeZoneInfo.Utc), ticket.Roles.ToArray());
                }
            } else if (ticket.HasRole(SecurityRole.Interviewer)) {
                var user = DataContext.System.GetUser(ticket.ClientId, ticket.UserId);
                if (user != null && user.Active) {
                    // A user with no stored token accepts any ticket token; otherwise the two must
                    // be equal.
                    if (string.IsNullOrWhiteSpace(user.APIToken) 
                        || user.APIToken == ticket.APIToken) {
                        // A ticket without an expiration never counts as expired here.
                        var isTokenExpired = ticket.Expiration.HasValue && ticket.Expiration.Value < DateTime.UtcNow;

                        if (!isTokenExpired
                            && (DataContext.Current.Security.HasPermission(Features.APIAccess, ticket.UserId)
                                || (path.IndexOf("/offline/", StringComparison.OrdinalIgnoreCase) != -1 && DataContext.Current.Security.HasPermission(Features.TorriraMobile, ticket.UserId))
                                || userControllerRegex.IsMatch(path))) {
                            // FindSystemTimeZoneById throws for an unknown zone name, and
                            // TryGetPrincipal treats that as a failed login.
                            principal = new GenericPrincipal(new AuthenticatedIdentity(ticket.ClientId, ticket.UserId, user.UserName, TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName)), ticket.Roles.ToArray());
                        }
                    }
                }
            }

            return principal;
        }


        public virtual IPrincipal AnonymousPrincipal(AuthorizationTicket ticket) {
            return new GenericPrincipal(new AnonymousIdentity(), ticket.Roles.ToArray());
        }

        public virtual IPrincipal LocalhostPrincipal(AuthorizationTicket ticket) {
            var user = DataContext.Current.User.GetUserEntity(ticket.UserId);

            // Returns null when no user exists for the ticket's user id.
            if (user == null) { return null; }

            return new GenericPrincipal(new AuthenticatedIdentity(ticket.ClientId, ticket.UserId,user.UserName, TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName)), ticket.Roles.ToArray());
        }

        public virtual IPrincipal SystemPrincipal(AuthorizationTicket ticket) {
            return new GenericPrincipal(new AnonymousIdentity(), ticket.Roles.ToArray());
        }

        #endregion methods
    }
}
