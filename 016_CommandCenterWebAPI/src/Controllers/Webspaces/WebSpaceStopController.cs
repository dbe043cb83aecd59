/*
 * Stops a web space by setting its directory item state to stopped, after the START_STOP
 * permission check on webspaceId. The web space delete requires this stopped state.
 */
using System.Net;
using System.Net.Http;

using Evsano.Framework.Security;

using CommandCenter.WebAPI.Filters;

using static DirectoryServer.DirSrvCDLL;

namespace CommandCenter.WebAPI.Controllers.Webspaces
{
    public class WebSpaceStopController : BaseApiController
    {
        // PUT api/<controller>/5
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("webspaceId", "START_STOP")]
        public HttpResponseMessage Put(int webspaceId)
        {
            CurrentIdentity.DirectoryServerClient.SetItemState((uint)webspaceId, ItemState.VXD_ITEM_STOP);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
