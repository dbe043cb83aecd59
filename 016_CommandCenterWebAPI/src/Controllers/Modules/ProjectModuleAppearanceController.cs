/*
 * Saves a module's appearance and then raises the appearance version on that module's deployment
 * settings. The stored appearance dataset is read first. AppearanceConverter.Extract combines it
 * with the request body, and the same AppearanceManager writes the result back. The kind of the
 * module's directory item then picks which project deployment collection is searched. A CATI, CAWI
 * or CAPI deployment that is found gets its settings' AppearanceVersion incremented and saved. The
 * response is 200 whenever no exception is thrown, even when only the appearance was saved and no
 * deployment was found.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Converters.Projects;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using Torrira.Data.AppearanceScheme;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;


namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service updates the appearance for the module and increments the appearance version.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleAppearanceController: BaseApiController
    {
        /// <summary>
        /// PUT - Updates the appearance version.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="moduleId">The module Id.</param>
        /// <param name="appearance">The appearance to save.</param>
        /// <response code="200">The appearance version has been incremented.</response>
        /// <response code="404">The module Id or the project Id are invalid.</response>
        /// <response code="403">The user does not have the permission to push an appearance for this module deployment.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "CAN_USE_APPEARANCE")]
        public HttpResponseMessage Put(int projectId, int moduleId, [FromBody]Appearance appearance)
        {            
            var appearanceManager = new AppearanceManager();
            // The current dataset is read before the update so that Extract can build the data to
            // save from both the stored state and the incoming appearance.
            var dataset = appearanceManager.Read(moduleId, projectId);
            appearanceManager.Update(AppearanceConverter.Extract(appearance, dataset), moduleId, projectId);
            
            var moduleItem = CurrentIdentity.DirectoryServerClient.GetItem((uint)moduleId);
            // An item that is null or has ID 0 skips the version increment entirely, and the
            // appearance saved above stays saved.
            if (moduleItem != null && moduleItem.ID != 0)
            {
                var project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint) projectId);
                // Only the item's first kind is checked. Kind 1002 looks in CatiProjects and falls
                // back to CawiProjects, and kind 1005 looks in CapiProjects. Any other kind leaves
                // deployment null.
                var kind = moduleItem.GetKind(0);
                ProjectDeployment deployment = null;
                switch(kind)
                {
                    case 1002:
                        deployment = project.CatiProjects.GetDeployment((uint)moduleId) ?? project.CawiProjects.GetDeployment((uint)moduleId);
                        break;
                    case 1005:
                        deployment = project.CapiProjects.GetDeployment((uint)moduleId);
                        break;
                }

                // A null deployment matches none of these type checks, so nothing is incremented
                // and the request still ends with 200.
                if (deployment is ProjectDeploymentCATI)
                {
                    var settings = ((ProjectDeploymentCATI) deployment).DeploymentSettings;
                    if (settings != null)
                    {
                        settings.Owner = deployment;
                        // For example, a stored AppearanceVersion of 4 is saved as 5. A deployment
                        // whose DeploymentSettings is null is skipped without any change.
                        settings.AppearanceVersion = settings.AppearanceVersion + 1;
                        settings.Save();
                    }
                }
                else if (deployment is ProjectDeploymentCAWI)
                {
                    var settings = ((ProjectDeploymentCAWI)deployment).DeploymentSettings;
                    if (settings != null)
                    {
                        settings.Owner = deployment;
                        settings.AppearanceVersion = settings.AppearanceVersion + 1;
                        settings.Save();
                    }
                }
                else if (deployment is ProjectDeploymentCAPI)
                {
                    var settings = ((ProjectDeploymentCAPI)deployment).DeploymentSettings;
                    if (settings != null)
                    {
                        settings.Owner = deployment;
                        settings.AppearanceVersion = settings.AppearanceVersion + 1;
                        settings.Save();
                    }
                }                
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
