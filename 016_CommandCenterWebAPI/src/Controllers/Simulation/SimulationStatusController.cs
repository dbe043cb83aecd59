/*
 * Returns a project's simulation status to a Client-role caller. The project id is mapped to its
 * interviewer project id, and the helper builds the status from that id, the caller's user id,
 * whether the caller is an administrator, and the caller's language.
 */
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.InterviewSimulator;
using voxSec = Evsano.Framework.Security;
namespace CommandCenter.WebAPI.Controllers.Simulation
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SimulationStatusController : BaseApiController
    {
        //http://localhost/Evsano/api/simulation/status
        [HttpResponseContentType(typeof(API.Definition.SimulationStatus))]
        [AuthorizeSecurityRole(voxSec.SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            Logger.Debug("SimulationStatusController.Get");
            var simulationStatus = SimulationHelper.GetSimulationStatus((int)CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId), CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient.IsUserAdministrator, CurrentIdentity.Language);
            return Request.CreateResponse(HttpStatusCode.OK, simulationStatus);

        }
    }
}
