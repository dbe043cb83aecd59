/*
 * Lists the servers known to the directory server for client-role callers as Server objects,
 * without paging.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Collections.Generic;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ServersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Server>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            // GetServers is called with false, and the resulting table is converted by
            // ServerConverter.
            var dt = CurrentIdentity.DirectoryServerClient.GetServers(false).GetDataTable();
            return Request.CreateResponse(HttpStatusCode.OK, ServerConverter.Convert(dt));
        }
    }
}
