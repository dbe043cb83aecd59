/*
 * Deletes a web space, but only when it exists, has the expected store type and a non-blank name,
 * and is stopped.
 */
using System.Net;
using System.Net.Http;

using Evsano.Framework.Security;

using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;

using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Webspaces
{
    public class WebSpaceController : BaseApiController
    {
        /// <summary>
        /// Only stores whose Type equals this value are treated as web spaces here; any other store
        /// answers 404.
        /// </summary>
        private const long WebStoreType = 12;

        // DEL api/<controller>/5
        [HttpResponseContentType(typeof(WebSpace))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("webspaceId", "DELETE")]
        public HttpResponseMessage Delete(int webspaceId)
        {
            var webSpace = (VxWebStore)CurrentIdentity.DirectoryServerClient.GetWebStore((uint)webspaceId);
            if ((webSpace == null) || webSpace.Type != WebStoreType || string.IsNullOrWhiteSpace(webSpace.Name))
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // A web space that is not stopped is refused with 403, so WebSpaceStopController's Put
            // has to run first.
            if (webSpace.Status != DirectoryServerClient.ObjectStatus.Stop)
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            CurrentIdentity.DirectoryServerClient.DeleteItem((uint)webspaceId, false);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
