/*
 * Holds the client, user, optional API token and optional expiration granted to a caller, plus a
 * list of role names with helpers to add and test roles by enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Framework.Security
{
    public class AuthorizationTicket
    {
        public int ClientId { get; set; }
        public int UserId { get; set; }
        public string Context { get; set; }
        public string APIToken { get; set; }
        public DateTime? Expiration { get; set; }
        public List<string> Roles { get; private set; }
        
        public AuthorizationTicket(int clientId, int userId, string apiToken = null, DateTime? expiration = null)
        {
            ClientId = clientId;
            UserId = userId;
            APIToken = apiToken;
            Expiration = expiration;
            Roles = new List<string>();
        }

        public void AddRole(SecurityRole role)
        {
            // Roles are stored by their enum name, so HasRole matches on ToString. Adding the same
            // role twice keeps both entries.
            Roles.Add(role.ToString());
        }

        public bool HasRole(SecurityRole role)
        {
            return Roles.Contains(role.ToString());
        }
        public override string ToString()
        {
            // Context is left out of this text, and a null Expiration prints as empty.
            return $"ClientId={ClientId}, UserId={UserId}, APIToken={APIToken}, Expiration={Expiration}, Roles={String.Join(", ", Roles)}";
        }
    }
}
