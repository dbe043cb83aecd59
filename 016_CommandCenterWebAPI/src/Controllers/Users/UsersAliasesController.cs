/*
 * Returns the result of APIHelper.GetUsersAlias to Client or System callers with 200 OK. The
 * action is hidden from API description at both the class and the method level.
 */
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class UsersAliasesController : BaseApiController
    {
        [HttpResponseContentType(typeof(User))]
        [ApiExplorerSettings(IgnoreApi = true)]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client, Evsano.Framework.Security.SecurityRole.System)]
        public System.Net.Http.HttpResponseMessage Get()
        {
            var result = APIHelper.GetUsersAlias();
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
