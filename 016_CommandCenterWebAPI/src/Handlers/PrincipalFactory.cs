/*
 * Builds the request principal from an authorization ticket. For client tickets, a cached
 * directory server client for the ticket's user is stored in session along with the ticket,
 * switched to the working company and asked for the session user, which fills an
 * AuthenticatedIdentity. For system tickets, the shared system directory server is used when no
 * user name is given, otherwise a cached client, and a SystemIdentity is built. Null is returned
 * when no client is obtained or when the ticket has neither role.
 */
using Evsano.Framework.Security;
using DirectoryServer;
using System;
using System.Security.Principal;
using System.Web;
using Torrira.Service;

namespace CommandCenter.WebAPI.Handlers
{
    public class PrincipalFactory
    {
        public virtual IPrincipal FromTicket(AuthorizationTicket ticket)
        {
            IPrincipal principal = null;
            // Client is tested before System, so a ticket carrying both roles takes the client
            // path.
            if (ticket.HasRole(SecurityRole.Client))
            {
                // Directory Server stuff
                DirectoryServerClient client = DirectoryServerCache.Instance.GetClient(
                    ticket.Context,
                    ticket.UserName,
                    ticket.RestoreId,
                    ticket.SessionTimeOut
                );

                if (client != null)
                {
                    // Session entries are written only on this client path. The system path leaves
                    // the session untouched.
                    HttpContext.Current.Session["DirectoryServerClient"] = client;
                    HttpContext.Current.Session["Ticket"] = ticket;

                    // The working company comes from the ticket's WorkingContextId, the same id
                    // that is converted to a USM context id two lines below.
                    client.SetWorkingCompanyById((uint)ticket.WorkingContextId);
                    VxUser vxuser = (VxUser)client.GetSessionUser();
                    int usmContextId = APIHelper.GetUSMIdFromDirectoryServerId(ticket.WorkingContextId, 10025);
                    HttpContext.Current.Session["usmContextId"] = usmContextId;

                    principal = new GenericPrincipal(
                        new AuthenticatedIdentity(
                            client,
                            ticket.WorkingContextId,
                            usmContextId,
                            ticket.WorkingContext,
                            (int)vxuser.ID,
                            (int)vxuser.USMId,
                            vxuser.UserName,
                            vxuser.Language,
                            vxuser.TimeZone
                        ),
                        ticket.Roles.ToArray()
                    );
                }
            }
            else if (ticket.HasRole(SecurityRole.System))
            {
                DirectoryServerClient dsClient =
                    string.IsNullOrEmpty(ticket.UserName) ?
                    DirectoryServerService.Instance.GetSystemDirectoryServer() :
                    DirectoryServerCache.Instance.GetClient(
                        ticket.Context,
                        ticket.UserName,
                        ticket.RestoreId,
                        ticket.SessionTimeOut);

                if (dsClient != null)
                {
                    dsClient.SetWorkingCompanyById((uint)ticket.WorkingContextId);
                    VxUser vxuser = (VxUser)dsClient.GetSessionUser();
                    int usmContextId = APIHelper.GetUSMIdFromDirectoryServerId(ticket.WorkingContextId, 10025);

                    // When the client has no session user, a SystemIdentity with zero ids, an
                    // empty name and an empty language is built, so a system ticket still yields a
                    // principal.
                    principal = new GenericPrincipal(
                        vxuser != null ?
                            new SystemIdentity(dsClient, ticket.WorkingContextId, usmContextId, (int)vxuser.ID, ticket.UserName, vxuser.Language, vxuser.TimeZone) :
                            new SystemIdentity(dsClient, 0, 0, 0, string.Empty, string.Empty, 0),
                        ticket.Roles.ToArray()
                    );
                }
            }

            return principal;
        }

        /// <summary>
        /// Builds an AnonymousIdentity with no user data but keeps the ticket's roles, so IsInRole
        /// checks such as AuthorizeSecurityRole still see them.
        /// </summary>
        public virtual IPrincipal AnonymousPrincipal(AuthorizationTicket ticket)
        {
            return new GenericPrincipal(
                new AnonymousIdentity(),
                ticket.Roles.ToArray()
            );
        }
    }
}
