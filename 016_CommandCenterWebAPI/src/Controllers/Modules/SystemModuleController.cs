using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service supports the creation and the updating of the system modules.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SystemModuleController : BaseApiController
    {
        /// <summary>
        /// PUT - Updates the module.
        /// </summary>
        /// <param name="moduleId">The module Id.</param>
        /// <param name="module">The module to save.</param>
        /// <response code="200">The module has been updated.</response>
        /// <response code="404">The module Id is invalid.</response>
        /// <response code="403">The user does not have the permission to update this module.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int moduleId, [FromBody]Module module)
        {
            //Get the system object
            DirectoryItem folder = CurrentIdentity.DirectoryServerClient.GetItem((uint)moduleId);
            if (folder == null || folder.ID == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            //Get the system folder
            DirectoryItem system = CurrentIdentity.DirectoryServerClient.GetItem(folder.ParentID);
            if (system == null || system.ID == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // verify the permission for this resource
            int projectId = (int)system.ParentID;  // get the parent folder (should be a group of group Id)
            bool hasPermission = SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "MODIFY");
            if (!hasPermission)
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            switch (module.Type)
            {
                case CommandCenter.API.Enums.ModuleType.Pronto:
                    ModulesHelper.SaveSystemModulesChanges(CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
