/*
 * Carries the client id, user id and time zone of a signed-in user alongside the GenericIdentity
 * name. The setters are private, so these values are fixed once the constructor has run.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using TimeZoneInfo = System.TimeZoneInfo;

namespace Evsano.Framework.Security
{
    /// <summary>
    /// Marked serializable so .NET serialization can carry the identity.
    /// </summary>
    [Serializable]
    public class AuthenticatedIdentity : GenericIdentity
    {
        public AuthenticatedIdentity(int clientId, int userId, string username, TimeZoneInfo timeZoneInfo) : base(username)
        {
            ClientId = clientId;
            UserId = userId;
            TimeZone = timeZoneInfo;
        }

        public int ClientId { get; private set; }
        public int UserId { get; private set; }
        public TimeZoneInfo TimeZone { get; private set; }
    }
}
