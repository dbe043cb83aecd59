/*
 * Lets system-role callers store a MarketSight dataset id in a project's settings.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using Evsano.Framework.Security;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.System)]
    public class ProjectMarketSightDatasetController : BaseApiController
    {
        public HttpResponseMessage Put(int projectId, string datasetId)
        {
            // The dataset id, whatever string arrives (null included), is set on a container bound
            // to the project, and SaveSettings is called right after to write it.
            var container = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId)
            {
                MarketSightDatasetId = datasetId
            };
            container.SaveSettings();
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
