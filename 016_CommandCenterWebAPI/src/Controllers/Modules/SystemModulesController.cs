/*
 * Serves the modules in the directory server's system project group and saves edits to one of
 * them. GET picks deployments by the numeric type parameter and converts them to API module
 * records. It passes them to the shared table helper with the paging, sort, search and filter
 * values. POST sends the posted module to ModulesHelper under the current user's directory id and
 * returns it with status 201.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using DirectoryServer.ProjectManagement.Module.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>   Lists and saves system modules. </summary>

    [ApiExplorerSettings(IgnoreApi = true)]
    public class SystemModulesController : BaseApiController
    {
        /// <summary>   Gets the system modules, optionally restricted to one module type. </summary>

        [HttpResponseContentType(typeof(IEnumerable<API.Definition.Projects.Module>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int type = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // Returned as is when the group has no project list.
            var modules = Enumerable.Empty<API.Definition.Projects.Module>();
            var group = new SystemProjectGroup(CurrentIdentity.DirectoryServerClient);
            // Unlike the per-server listing, the group ID is not checked here; only a null project
            // list skips the lookup.
            if (group.ProntoProjects != null)
            {
                var deploymentCollection = new ProjectDeploymentCollection();
                // The int is cast straight to the enum. Type defaults to 0, and any value matching
                // none of the four cases falls to the default branch, which returns every
                // deployment.
                switch ((ProntoModuleType)type)
                {
                    // Each case filters the group's deployments by runtime class with OfType and
                    // adds only that kind to the new collection.
                    case ProntoModuleType.Blend: deploymentCollection.AddRange(group.ProntoProjects.GetDeploymentsCollection().OfType<Blend>());
                        break;
                    case ProntoModuleType.Expert: deploymentCollection.AddRange(group.ProntoProjects.GetDeploymentsCollection().OfType<Expert>());
                        break;
                    case ProntoModuleType.Monitoring: deploymentCollection.AddRange(group.ProntoProjects.GetDeploymentsCollection().OfType<DirectoryServer.ProjectManagement.Module.System.Monitoring>());
                        break;
                    case ProntoModuleType.RemoteAgent: deploymentCollection.AddRange(group.ProntoProjects.GetDeploymentsCollection().OfType<RemoteAgent>());
                        break;
                    // Here the collection returned by GetDeploymentsCollection replaces the new
                    // one rather than being copied into it.
                    default: deploymentCollection = group.ProntoProjects.GetDeploymentsCollection();
                        break;
                }
                // Every kind, including the unfiltered default, is converted as
                // ModuleType.SystemModule.
                modules = ModulesConverter.Convert(deploymentCollection, ModuleType.SystemModule, CurrentIdentity.DirectoryServerClient);

            }
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(modules, CurrentIdentity.Language, offset, limit, sort, search, filter));
        }

        /// <summary>   Saves the changes made to a system module. </summary>

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post([FromBody]API.Definition.Projects.Module module)
        {
            // The change is saved under the current directory user id.
            ModulesHelper.SaveSystemModulesChanges(CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
            // The response body is the posted object itself.
            return Request.CreateResponse(HttpStatusCode.Created, module);
        }
    }
}
