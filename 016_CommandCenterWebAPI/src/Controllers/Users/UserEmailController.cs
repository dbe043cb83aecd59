/*
 * Updates a user's email address through UserHelper and echoes the submitted User back as the
 * body. Callers need the Client or System role.
 */
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class UserEmailController : BaseApiController
    {
        [HttpResponseContentType(typeof(User))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client, Evsano.Framework.Security.SecurityRole.System)]
        public System.Net.Http.HttpResponseMessage Put(int userId, User user)
        {
            // Only user.Email is used from the body; the other User fields are returned as they
            // were sent.
            UserHelper.UpdateEmail(CurrentIdentity.DirectoryServerClient, userId, user.Email);

            // Invalidate Session Catch if User IS the current logged in user
            if (userId == CurrentIdentity.DSUserId)
            {
                // Only the caller's own session user is invalidated. Editing another user's email
                // leaves the session cache untouched.
                CurrentIdentity.DirectoryServerClient.InvalidateCurrentSessionUser();
            }

            return Request.CreateResponse(HttpStatusCode.OK, user);
        }
    }
}
