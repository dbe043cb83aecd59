/*
 * Represents an unauthenticated caller as a GenericIdentity named "Anonymous" whose context, user
 * and time zone are all zero.
 */
using System;
using System.Security.Principal;
using DirectoryServer;
using Torrira.Business;
using Torrira.Data;

namespace Evsano.Framework.Security
{
    public class AnonymousIdentity : GenericIdentity
    {
        public AnonymousIdentity() : base("Anonymous")
        {
            this.ContextId = 0;
            this.UserId = 0;
            // Unlike AuthenticatedIdentity, no directory-server client is attached, so reading
            // DirectoryServerClient on this identity gives null.
            DirectoryServerClient = null;
            TimeZone = 0;
        }

        #region Properties

        public int ContextId { get; private set; }

        public int UserId { get; private set; }

        public DirectoryServerClient DirectoryServerClient { get; private set; }

        public int TimeZone { get; private set; }

        #endregion
    }
}
