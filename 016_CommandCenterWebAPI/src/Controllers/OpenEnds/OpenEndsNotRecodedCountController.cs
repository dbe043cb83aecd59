using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndsNotRecodedCountController : BaseApiController
    {
        ///<summary>
        ///Get notrecoded open ends count for this question. With filter and without filter
        ///</summary>
        ///<param name="projectId">The id of the project to get the respondent information.</param>
        ///<param name="questionName">The name of the variable to fetch the responses of</param>
        ///<response code="200">Returns the count of not recoded open ends</response>
        ///<response code="400">The Bad Request error</response>
        [HttpResponseContentType(typeof(long))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, string questionName, [FromBody] OpenEndParams openEndParams)
        {
            var respondentsViewManager = OpenEndHelper.GetRespondentsViewManager(projectId, questionName, openEndParams.CaseFilter, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, openEndParams.CurrentMatrix, openEndParams.Variables, openEndParams.Language.ToString());
            var queryParams = Torrira.Business.IntegrationService.Data.RespondentQueryHelper.GetQueryRespondentsIdsParams(CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, openEndParams.CaseFilter), null);
            var totalfilteredcount = respondentsViewManager.RowCount(OpenEndHelper.GetFilter(openEndParams.CaseFilter.KeywordFilter), true, queryParams);
            return Request.CreateResponse(HttpStatusCode.OK, totalfilteredcount);
        }
    }
}
