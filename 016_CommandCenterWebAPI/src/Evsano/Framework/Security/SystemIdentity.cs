/*
 * An AuthenticatedIdentity with its context name fixed to "System" and its USM user id fixed to 0,
 * with every other value passed straight through.
 */
using DirectoryServer;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Principal;

namespace Evsano.Framework.Security
{
    public class SystemIdentity : AuthenticatedIdentity
    {
        public SystemIdentity(DirectoryServerClient client, int contextId, int usmContextId, int userId, string username, string language, int timeZone)
            : base(client, contextId, usmContextId, "System", userId, 0, username, language, timeZone)
        {
        }
    }

}
