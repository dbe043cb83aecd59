/*
 * Returns the line group settings of a telephony module, wrapped in a Module whose only filled
 * part is ProntoProperties.LineGroup. When moduleId is positive, the kind of the module's
 * directory item chooses which deployment collection of the project is searched. Otherwise, or for
 * a kind with no case, the deployment stays null. ModulesConverter.GetLineGroupSettings receives
 * that deployment together with prontoId.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using ProntoModule = CommandCenter.API.Definition.Projects.ProntoModule;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service supports the querying and the removing of line groups - lines assignment.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleLineAssignmentController : BaseApiController
    {
        /// <summary>
        /// GET - Queries the line groups - lines assignment.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="moduleId">The module Id.</param>
        /// <param name="prontoId">The Pronto Id.</param>
        [HttpResponseContentType(typeof(Module))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int moduleId, int prontoId)
        {
            ProjectDeployment deployment = null;
            if (moduleId > 0)
            {
                var project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
                // When the project container has no directory server client, the system project
                // group is searched instead of the project.
                if (project.GetDirectoryServerClient() == null)
                    project = new SystemProjectGroup(CurrentIdentity.DirectoryServerClient);

                var item = CurrentIdentity.DirectoryServerClient.GetItem((uint)moduleId);
                var kind = 0U;
                // For an item with several kinds, the last kind in list order that is 1001, 1003,
                // 1004, 1008 or 1009 is used, and if none match, kind stays 0. An item with a
                // single kind uses that kind directly.
                if (item.GetKindCount > 1)
                    foreach (var i in item.GetKindList().Where(i => i == 1008u || i == 1001u || i == 1009u || i == 1003u || i == 1004u))
                        kind = i;
                else
                    kind = item.GetKind(0);

                // Kind 1004 passes the filter above but has no case here, so, like 0, it leaves
                // the deployment null.
                switch (kind)
                {
                    case 1001u:
                        deployment = project.ProntoProjects.GetDeployment((uint)moduleId);
                        break;
                    case 1008u:
                        deployment = project.ManualProjects.GetDeployment((uint)moduleId);
                        break;
                    case 1003u:
                        deployment = project.ACDProjects.GetDeployment((uint)moduleId);
                        break;
                    case 1009u:
                        deployment = project.AcdManualProjects.GetDeployment((uint)moduleId);
                        break;
                    default:
                        deployment = null;
                        break;
                }
                
                
            }
            // The method always answers 200, and a missing deployment is handed to the converter
            // as null rather than turned into 404.
            var module = new Module{ ProntoProperties = new ProntoModule{ LineGroup = ModulesConverter.GetLineGroupSettings(CurrentIdentity.DirectoryServerClient, deployment, prontoId)}};
            return Request.CreateResponse(HttpStatusCode.OK, module);            
        }
    }
}
