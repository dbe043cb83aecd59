/*
 * Returns a project's case action history for one action type as a table result that can be paged,
 * sorted, searched and filtered. The history is read in the caller's time zone and language and
 * converted to DTOs. Each description is then translated, and the list is handed to the shared
 * data-table helper.
 */
using CommandCenter.API.Definition.Respondents;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.WebAPI.Filters;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common.Collections;
using Torrira.Data;
using Torrira.Resources.ResourceManager;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.CaseAction
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectCaseActionsController : BaseApiController
    {
        [HttpResponseContentType(typeof(System.Collections.Generic.IEnumerable<CommandCenter.API.Definition.Respondents.CaseAction>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, CaseActionTypes actionType, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            ResourceManager rmi = InternationalService.Instance.RessourceManagerInstance;
            // Only the first table of the returned data set is read. The action type is passed as
            // its enum name string, and the caller's directory user ID goes to the converter.
            var response = CaseActionConverter
                .ConvertToDto(CaseActionhistory.GetCaseActionHistory(projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, actionType.ToString()).Tables[0], projectId, CurrentIdentity.DSUserId)
                .ToList();
            // Each Description is passed through the resource manager and overwritten in place
            // with its translation for the caller's language. This runs before the helper call, so
            // any search or sort the helper applies works on translated text.
            response.ForEach(x => { x.Description = rmi.GetStringTranslated(x.Description, CurrentIdentity.Language); });

            // The optional offset, limit, sort, search and filter values are passed through
            // unchanged.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(response, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
