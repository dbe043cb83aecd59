/*
 * Returns the internal web servers from the caller's directory server, turning the list's table
 * rows into Server objects with the generic DataTableConverter.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Service;
using Torrira.Common.Collections;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class WebServersController : BaseApiController
    {
        /// <summary>
        /// Only the Client role is accepted here; NumberServersController also admits System.
        /// </summary>
        [HttpResponseContentType(typeof(IEnumerable<Server>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            IVoxDataList webServers = CurrentIdentity.DirectoryServerClient.GetIntWebServersList();
            return Request.CreateResponse(HttpStatusCode.OK, DataTableConverter.Convert<Server>(webServers.GetDataTable()));
        }
    }
}
