using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndKeywordFilterController : BaseApiController
    {
        /// <summary>
        /// Get these list of open ends for this question.
        /// </summary>
        /// <param name="projectId">The id of the project to get the respondent information.</param>
        /// <param name="questionName">The name of the variable to fetch the responses of</param>
        /// <response code="200">Returns filtered openends by keyword</response>
        /// <response code="400">The Bad Request error</response>
        [HttpResponseContentType(typeof(Hashtable))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_CODIFICATION")]
        public HttpResponseMessage Get(int projectId, string questionName, bool notRecoded = true, int languange = 0)
        {
            var respondentsViewManager = OpenEndHelper.GetRespondentsViewManager(projectId : projectId, questionName : questionName, userId : CurrentIdentity.DSUserId, timeZone : CurrentIdentity.TimeZone,  languageId : languange.ToString());
            var keyword = new Torrira.Business.Respondents.KeywordsCentral(respondentsViewManager.GetExtractionQueryForKeyWords(notRecoded), projectId);
            Hashtable result = new Hashtable();
            if (keyword != null)
                result = keyword.GetKeywords();
            return Request.CreateResponse(HttpStatusCode.OK, result ?? new Hashtable());
        }
    }
}
