/*
 * Aborts a project's interview simulation on PUT for Client-role callers and answers 200 OK.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.InterviewSimulator;

namespace CommandCenter.WebAPI.Controllers.Simulation
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SimulationAbortController : BaseApiController
    {

        //http://localhost/Evsano/api/simulation/abort
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId)
        {
            // The incoming project id is mapped to its interviewer project id first, and that
            // value is what the simulator aborts.
            SimulatorManager.AbortSimulation((int)CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId));
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
