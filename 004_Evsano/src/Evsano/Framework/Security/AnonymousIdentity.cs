/*
 * Represents a caller with no account: a GenericIdentity named "Anonymous" whose client id and
 * user id are 0 and whose time zone is null.
 */
using System;
using System.Security.Principal;
using TimeZoneInfo = System.TimeZoneInfo;

namespace Evsano.Framework.Security
{
    public class AnonymousIdentity : GenericIdentity
    {
        public AnonymousIdentity() : base("Anonymous")
        {
            this.ClientId = 0;
            this.UserId = 0;
            this.TimeZone = null;
        }

        public int ClientId { get; private set; }
        public int UserId { get; private set; }
        public TimeZoneInfo TimeZone { get; private set; }
    }
}
