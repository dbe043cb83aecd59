using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using static DirectoryServer.DirSrvCDLL;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service updates the state to pause for this module.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SystemModulePauseController : BaseApiController
    {
        /// <summary>
        /// PUT - Updates the module state to pause.
        /// </summary>
        /// <param name="moduleId">The module Id.</param>
        /// <response code="200">The module state has been updated.</response>
        /// <response code="404">The module Id or the project Id are invalid.</response>
        /// <response code="403">The user does not have the permission to update the state for this module.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int moduleId)
        {
            //Get the module object
            DirectoryItem folder = CurrentIdentity.DirectoryServerClient.GetItem((uint) moduleId);
            if (folder == null || folder.ID == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            //Get the system object
            DirectoryItem system = CurrentIdentity.DirectoryServerClient.GetItem(folder.ParentID);
            if (system == null || system.ID == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // verify the permission for this resource
            int projectId = (int)system.ParentID;  // get the parent folder (should be a group of group Id)
            bool hasPermission = SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "START_STOP");
            if (!hasPermission)
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            CurrentIdentity.DirectoryServerClient.SetItemState((uint)moduleId, ItemState.VXD_ITEM_PAUSED);
            ModulesHelper.UpdateSystemModuleStatus(CurrentIdentity.DirectoryServerClient, moduleId, ItemState.VXD_ITEM_PAUSED);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
