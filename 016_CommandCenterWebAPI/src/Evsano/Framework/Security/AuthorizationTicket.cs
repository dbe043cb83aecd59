/*
 * Carries what an incoming request was authorized as: a home context and user taken from a token,
 * plus a separate working context that request handling may redirect. It also keeps a list of role
 * names. WebSecurityProvider builds tickets and TokenManager turns them into and out of tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Framework.Security
{
    public class AuthorizationTicket
    {
        public int ContextId { get; set; }
        public string Context { get; set; }
        public int WorkingContextId { get; set; }
        public string WorkingContext { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string RestoreId { get; set; }
        /// <summary>
        /// Roles are stored as the enum member names, so AddRole(SecurityRole.Client) adds
        /// "Client"; adding the same role twice keeps both entries.
        /// </summary>
        public List<string> Roles { get; private set; }
        public int SessionTimeOut { get; set; }
        public AuthorizationTicket(int contextId, string context, int userId, string userName, string restoreId, int SessionTimeOut)
        {
            // The working context starts equal to the home context, and only WebSecurityProvider's
            // System and Client paths move it to another context.
            ContextId = WorkingContextId = contextId;
            Context = WorkingContext = context;
            UserId = userId;
            UserName = userName;
            RestoreId = restoreId;
            Roles = new List<string>();
            this.SessionTimeOut = SessionTimeOut;
        }
        public void AddRole(SecurityRole role)
        {
            Roles.Add(role.ToString());
        }
        public bool HasRole(SecurityRole role)
        {
            return Roles.Contains(role.ToString());
        }

        public override string ToString()
        {
            // Only the restore id and roles are printed, so for example "RestoreId=abc,
            // Roles=Client, System"; user and context values are left out.
            return string.Format("RestoreId={0}, Roles={1}", RestoreId, string.Join(", ", Roles));
        }
    }
}
