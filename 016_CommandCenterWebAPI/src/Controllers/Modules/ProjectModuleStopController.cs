using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using static DirectoryServer.DirSrvCDLL;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service updates the state to stop for this module.
    /// </summary>
    public class ProjectModuleStopController : BaseApiController
    {
        /// <summary>
        /// PUT - Updates the module state to stop.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="moduleId">The module Id.</param>
        /// <response code="200">The module state has been updated.</response>
        /// <response code="404">The module Id or the project Id are invalid.</response>
        /// <response code="403">The user does not have the permission to update the state for this module.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("moduleId", "START_STOP")]
        public HttpResponseMessage Put(int projectId, int moduleId)
        {
            CurrentIdentity.DirectoryServerClient.SetItemState((uint)moduleId, ItemState.VXD_ITEM_STOP);
            ModulesHelper.UpdateProntoModuleStatus(CurrentIdentity.DirectoryServerClient, projectId, moduleId, ItemState.VXD_ITEM_STOP);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
