using Evsano.Framework.Security;
using CommandCenter.API.Definition.Browse;
using CommandCenter.WebAPI.Filters;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    /// <summary>
    /// Represents the controller for managing respondents activation.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class RespondentsActivateController : BaseApiController
    {
        /// <summary>
        /// Handles the HTTP PUT request to activate respondents for a project.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="respondentActivateParams">The Respondents params.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
        [AuthorizeObject("projectId", "USE_SAMPLE_DEACTIVATION")]
        public HttpResponseMessage Put(int projectId, [FromBody] RespondentActivateParams respondentActivateParams)
        {
            BrowseHelper.ChangeRespondentsStates(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, respondentActivateParams, CurrentIdentity.DirectoryServerClient);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
