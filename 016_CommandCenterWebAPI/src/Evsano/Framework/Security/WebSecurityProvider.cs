/*
 * Turns a request's authentication scheme name and token into an AuthorizationTicket with a role
 * attached. Client and System schemes decode the token through TokenManager.ParseToken and may
 * move the working context to the one requested. Anonymous builds a ticket without a token, and
 * any other scheme yields null.
 */
using System;

namespace Evsano.Framework.Security
{
    /// <summary>
    /// Security provider that builds authorization tickets for requests
    /// </summary>
    public class WebSecurityProvider
    {
        public WebSecurityProvider()
        {
        }


        /// <summary>
        /// Builds an authorization ticket for the supplied authorization headers
        /// </summary>
        public virtual AuthorizationTicket GetAuthorizationTicket(string scheme, string token, string context, int contextId = 0)
        {
            AuthenticationScheme authScheme;
            // Enum.TryParse is case-sensitive here, so "client" does not match Client and falls to
            // Unknown.
            if (!Enum.TryParse<AuthenticationScheme>(scheme, out authScheme))
            {
                authScheme = AuthenticationScheme.Unknown;
            }

            AuthorizationTicket ticket = null;
            // There is no case for Unknown, so an unrecognised scheme returns a null ticket.
            switch (authScheme)
            {
                case AuthenticationScheme.Client:
                    // ParseToken throws on an invalid or expired token, so the exception
                    // propagates and no ticket is returned.
                    ticket = TokenManager.ParseToken(token);
                    ticket.AddRole(SecurityRole.Client);
                    // A Client token may act in another context only if its own context is
                    // "system" (any casing) and a positive contextId was supplied. For example, a
                    // token for context "Acme" keeps Acme whatever contextId is sent.
                    if (ticket.Context.Equals("system", StringComparison.CurrentCultureIgnoreCase) && contextId > 0)
                    {
                        ticket.WorkingContextId = contextId; 
                        ticket.WorkingContext = context;
                    }
                    
                    break;
                case AuthenticationScheme.Anonymous:
                    // Anonymous tickets have ids 0, empty user name and restore id, and take the
                    // supplied context name or "Anonymous" when it is null.
                    ticket = new AuthorizationTicket(0, context ?? "Anonymous", 0, string.Empty, string.Empty, 0);
                    ticket.AddRole(SecurityRole.Anonymous);
                    break;
                case AuthenticationScheme.System:
                    ticket = TokenManager.ParseToken(token);
                    ticket.AddRole(SecurityRole.System);
                    // Unlike Client, a System token switches to any positive contextId regardless
                    // of its own context name.
                    if (contextId > 0)
                    {
                        ticket.WorkingContextId = contextId;
                        ticket.WorkingContext = context;
                    }
                    break;
            }
            return ticket;
        }
    }
}
