/*
 * Updates or deletes one system administrator user for client-role callers.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SysAdminController : BaseApiController
    {
        [HttpResponseContentType(typeof(User))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Put(int userId, User user)
        {
            // Update is called with false here, whereas creation in SysAdminsController passes
            // true. The request body is returned after the update.
            UserHelper.Update(CurrentIdentity.DirectoryServerClient, userId, user, false);
            return Request.CreateResponse(HttpStatusCode.OK, user);
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Delete(int userId)
        {
            // DeleteItem gets true here, unlike the SQL server deletion, which passes false.
            CurrentIdentity.DirectoryServerClient.DeleteItem((uint)userId, true);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
