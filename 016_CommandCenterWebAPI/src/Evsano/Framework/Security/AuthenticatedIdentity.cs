/*
 * Holds a signed-in user's identity, with the name passed on to GenericIdentity. It keeps the user
 * and context ids of two separate systems (directory server and USM) side by side, along with the
 * directory-server client, context name, language and time zone. All values are set once in the
 * constructor and are read-only from outside.
 */
using System;
using System.Security.Principal;
using DirectoryServer;
using Torrira.Business;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Data;
using Torrira.USM.Business;

namespace Evsano.Framework.Security
{
    public class AuthenticatedIdentity : GenericIdentity
    {

        public AuthenticatedIdentity(DirectoryServerClient client, int contextId, int usmContextId, string context, int userId, int usmUserId, string userName, string language, int timeZone)
            : base(userName)
        {
            DirectoryServerClient = client;
            // The plain userId and contextId arguments become the DS-prefixed ids, while the
            // usm-prefixed arguments fill the USM ids, so argument order decides which system each
            // id belongs to.
            DSUserId = userId;
            USMUserId = usmUserId;
            DSContextId = contextId;
            USMContextId = usmContextId;
            Context = context;
            Language = language;
            TimeZone = timeZone;
        }

        #region Properties

        public DirectoryServerClient DirectoryServerClient { get; private set; }

        /// <summary>
        /// Each id pair identifies the same user or context in two systems and the values are not
        /// assumed to be equal; AgentAssignmentHelper uses the USM ids for permission lookups and
        /// DSUserId for logging.
        /// </summary>
        public int USMUserId { get; private set; }
        public int DSUserId { get; private set; }

        public int USMContextId { get; private set; }
        public int DSContextId { get; private set; }

        public string Context { get; private set; }

        public string Language { get; private set; }

        public int TimeZone { get; private set; }

        #endregion
    }
}
