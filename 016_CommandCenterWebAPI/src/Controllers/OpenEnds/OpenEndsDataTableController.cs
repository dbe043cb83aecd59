/*
 * Returns one page of open-end responses for a question in data-table form. The request body
 * supplies the case filter, matrix, variable list, language and not-recoded flag. The case filter
 * is used twice: once to scope the view manager, and once, after conversion, to build the
 * respondent-id query parameters along with the search text. The keyword filter narrows the rows
 * fetched, and DataTableHelper then applies paging, sorting, search and filtering to the converted
 * list.
 */
using System.Data;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Converters.OpenEnds;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;
using System.Linq;
using Torrira.Business.IntegrationService.Data;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndsDataTableController : BaseApiController
    {
        /// <summary>
        /// The list of open ends for this question will be returned.
        /// </summary>
        /// <param name="projectId">The id of the project to get the respondent information.</param>
        /// <param name="questionName">The name of the variable to fetch the responses of</param>
        /// <response code="200">Returns respondent responses</response>
        /// <response code="400">The Bad Request error</response>
        [HttpResponseContentType(typeof(IEnumerable<API.Definition.OpenEnd.OpenEnds>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_CODIFICATION")]
        public HttpResponseMessage Post(int projectId, string questionName, [FromBody] OpenEndParams openEndParams, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            var respondentsViewManager = OpenEndHelper.GetRespondentsViewManager(projectId, questionName, openEndParams.CaseFilter, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, openEndParams.CurrentMatrix, openEndParams.Variables, openEndParams.Language.ToString());
            var queryParams = RespondentQueryHelper.GetQueryRespondentsIdsParams(CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, openEndParams.CaseFilter), search);

            DataSet respondentResult = respondentsViewManager.GetRespondents(OpenEndHelper.GetFilter(openEndParams.CaseFilter.KeywordFilter), openEndParams.NotRecoded, RespondentQueryHelper.Options, queryParams);

            // The private variables are looked up per project and user and are matched against
            // questionName by exact string comparison.
            IEnumerable<string> privacyVariables = ProjectHelper.GetPrivateVariablesFromProject(projectId, CurrentIdentity.DSUserId);

            IEnumerable<API.Definition.OpenEnd.OpenEnds> ret;
            // When the question is one of the project's private variables and the caller may not
            // read PII, an empty list replaces the responses. Callers with PII access, and any
            // non-private question, get the converted rows.
            if (!SecurityHelper.CanReadPII(CurrentIdentity) && privacyVariables.Contains(questionName))
                ret = new List<API.Definition.OpenEnd.OpenEnds>();
            else
                ret = OpenEndConverter.Convert(respondentsViewManager, respondentResult, projectId, openEndParams.Variables, CurrentIdentity.Language);

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(ret, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
