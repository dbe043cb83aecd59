/*
 * Resolves the client and user IDs for the current HTTP request by parsing its Authorization
 * header and asking a shared WebSecurityProvider for the matching ticket. ClientId falls back to a
 * clientId value in the query string when the header parse or the ticket lookup throws, while
 * UserId has no fallback. Both return 0 when there is no HTTP context or nothing usable is found.
 */
namespace Torrira.StateManagement
{
    using System;
    using System.Net.Http.Headers;
    using System.Web;
    using Evsano.Framework.Security;

    /// <summary>
    /// This class provides information associated with the current authenticated thread
    /// </summary>
    public class TicketContextInfoProvider : IContextInfoProvider
    {
        private static WebSecurityProvider securityProvider;
        private WebSecurityProvider SecurityProvider
        {
            get
            {
                // The provider is created on first access and then shared by every instance
                // through the static field.
                if (TicketContextInfoProvider.securityProvider == null)
                    TicketContextInfoProvider.securityProvider = new WebSecurityProvider();

                return TicketContextInfoProvider.securityProvider;
            }
        }
        #region IContextInfoProvider Members

        /// <summary>
        /// Gets the ClientId associated with the current thread's authentication ticket
        /// </summary>
        public int ClientId
        {
            get {
                try
                {
                    if (HttpContext.Current != null)
                    {
                        // A missing or malformed Authorization header makes Parse throw, which
                        // sends control to the query-string fallback in the catch block.
                        AuthenticationHeaderValue header = AuthenticationHeaderValue
                                                                .Parse(HttpContext.Current.Request.Headers["Authorization"]);
                        int cid = SecurityProvider
                                    .GetAuthorizationTicket(header.Scheme, header.Parameter, 0)
                                    .ClientId;

                        return cid;
                    }

                    return 0;
                }
                catch (Exception)
                {

                    if (HttpContext.Current != null)
                    {
                        try
                        {
                            // Fall back to a client specified in the query string
                            string clientId = HttpUtility.ParseQueryString(HttpContext.Current.Request.Url.Query).Get("clientId");
                            // TryParse leaves cid at 0 on failure, so "?clientId=42" yields 42
                            // while "?clientId=abc" or an absent parameter yields 0.
                            int cid = 0;
                            if (!string.IsNullOrEmpty(clientId))
                                int.TryParse(clientId, out cid);
                            return cid;
                        }
                        catch (Exception)
                        { }
                    }
                }

                // Reached only when the fallback itself throws or there is no HTTP context, so
                // every failure path ends in 0.
                return 0;
            }
        }

        /// <summary>
        /// Gets the UserId associated with the current thread's authentication ticket
        /// </summary>
        public int UserId
        {
            get
            {
                try
                {
                    if (HttpContext.Current != null)
                    {
                        AuthenticationHeaderValue header = AuthenticationHeaderValue
                                                                .Parse(HttpContext.Current.Request.Headers["Authorization"]);
                        return SecurityProvider
                                    .GetAuthorizationTicket(header.Scheme, header.Parameter, 0)
                                    .UserId;
                    }
                    return 0;
                }
                catch (Exception)
                {

                    // Unlike ClientId, any failure here returns 0 straight away with no
                    // query-string fallback.
                    return 0;
                }
            }
        }

        #endregion    
    }
}
