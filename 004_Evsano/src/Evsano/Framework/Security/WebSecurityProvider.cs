using System;
using System.Globalization;
using Torrira.Util;

namespace Evsano.Framework.Security
{
    /// <summary>
    /// Reads the ticket an Authorization header carries (its scheme and token) for the Evsano Web API's
    /// message handlers and the ticket context info provider. "Client" tokens are the API access keys
    /// that SecurityTicketEncrypter.EncryptClientTicket gives a user (client id, the user id encrypted
    /// with the client's key, the user's API token, expiry); "System" tokens are the platform's own
    /// system tickets (SecurityTicketEncrypter.GetSystemToken); "Anonymous" carries no token.
    /// </summary>
    public class WebSecurityProvider
    {
        /// <summary>
        /// The ticket of a header; the client id is the one the caller names for anonymous and system
        /// tickets (a client ticket names its own). Throws when a client token can't be read.
        /// </summary>
        public virtual AuthorizationTicket GetAuthorizationTicket(string scheme, string token, int clientId = 0)
        {
            AuthorizationTicket ticket;
            if (string.Equals(scheme, "Client", StringComparison.OrdinalIgnoreCase))
            {
                ticket = SecurityTicketEncrypter.Instance.DecryptClientTicket(token);
                // The signed-in API user: the principal factory admits a user through this role.
                ticket.AddRole(SecurityRole.Interviewer);
            }
            else if (string.Equals(scheme, "System", StringComparison.OrdinalIgnoreCase))
            {
                // The platform's own call, bound to no user: AuthorizeSystemScheme checks its token.
                ticket = new AuthorizationTicket(clientId, 0);
                ticket.AddRole(SecurityRole.System);
            }
            else if (string.Equals(scheme, "Anonymous", StringComparison.OrdinalIgnoreCase))
            {
                ticket = new AuthorizationTicket(clientId, 0);
                ticket.AddRole(SecurityRole.Anonymous);
            }
            else
            {
                throw new ArgumentException("Unknown authorization scheme: " + scheme);
            }
            return ticket;
        }

        /// <summary>
        /// A system token is accepted while it reads as this platform's system ticket (issued for
        /// "WebAPI") and has not expired.
        /// </summary>
        public virtual bool AuthorizeSystemScheme(string token)
        {
            try
            {
                string[] fields = Encrypter.Decrypt(token).Split(';');
                DateTime? expiration = ParseExpiration(fields[5]);
                return fields[6] == "WebAPI" && expiration.HasValue && expiration.Value > DateTime.UtcNow;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static DateTime? ParseExpiration(string value)
        {
            DateTime expiration;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out expiration) ? expiration : (DateTime?)null;
        }
    }
}
