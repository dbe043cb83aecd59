using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service supports the creation and the updating of the project's modules.
    /// </summary>
    public class ProjectModuleController : BaseApiController
    {
        /// <summary>
        /// PUT - Updates the module.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="moduleId">The module Id.</param>
        /// <param name="module">The module to save.</param>
        /// <response code="200">The module has been updated.</response>
        /// <response code="404">The module Id or the project Id are invalid.</response>
        /// <response code="403">The user does not have the permission to update this module.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, int moduleId, [FromBody]Module module)
        {
            switch (module.Type)
            {
                case CommandCenter.API.Enums.ModuleType.CATI:
                    ModulesHelper.SaveCATIChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.CAPI:
                    ModulesHelper.SaveCAPIChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.Name, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.CAWI:
                    ModulesHelper.SaveCawiChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.Pronto:
                case CommandCenter.API.Enums.ModuleType.ACD:
                case CommandCenter.API.Enums.ModuleType.AcdManual:
                case CommandCenter.API.Enums.ModuleType.Manual:
                    ModulesHelper.SaveProntoChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.A4S:
                    ModulesHelper.SaveA4sChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.Context, CurrentIdentity.DirectoryServerClient, module);
                    break;
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
