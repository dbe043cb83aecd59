using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndsExportController : BaseApiController
    {
        /// <summary>
        /// Post Route for Exporting Open Ends. Will export all of the OpenEnds that the user filtered for.
        /// </summary>
        /// <param name="projectId">The ID of the project it's exporting</param>
        /// <response code="200">OK. The response contains comma seperated values in the string</response>
        /// <response code="400">The Bad Request error</response>  
        [HttpResponseContentType(typeof(IEnumerable<OpenEndImportParams>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "CAN_USE_IMPORT_OEC")]
        public HttpResponseMessage Put(int projectId, string questionName, [FromBody] OpenEndParams openEndParams)
        {
            string result = OpenEndHelper.ExportOpenEnds(projectId, questionName, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, openEndParams.CaseFilter, openEndParams.NotRecoded);
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
