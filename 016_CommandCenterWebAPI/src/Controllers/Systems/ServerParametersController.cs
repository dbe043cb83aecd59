/*
 * Returns one server's page properties as a parameter list for client-role callers, with paging
 * and sorting.
 */
using System.Collections.Generic;
using System.Net.Http;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ServerParametersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<ServerParameter>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int serverId, int type = 0, int? offset = null, int? limit = null,
            string sort = null, string search = null, string filter = null)
        {
            var srv = CurrentIdentity.DirectoryServerClient.GetServerById((uint)serverId);
            // The properties come from the page that GetKind(0) returns on the same server object.
            var properties = srv.GetPageProperties(srv.GetKind(0));
            // Offset, limit, sort, search and filter are passed to GetDataTableResult together
            // with the caller's language.
            return Request.CreateResponse(properties.Convert().GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
