/*
 * Deletes every respondent matching a client-sent case filter. The filter is converted first, then
 * its case restriction is replaced by the user's own restriction for the project. Its location is
 * set to DataSet before RespondentUpdater runs the threaded delete.
 */
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;

using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using Torrira.Data;
using Torrira.Data.BusinessProcess;

namespace CommandCenter.WebAPI.Controllers.Respondents;

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsDeleteAllController : BaseApiController
{
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "CAN_USE_BROWSER_DELETEALL")]
    public HttpResponseMessage Delete(int projectId, [FromBody] CaseFilter caseFilter)
    {
        var f = CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, caseFilter);
        // Set after conversion so it overrides whatever restriction the converter produced.
        f.CaseRestrictionCriterion = new CaseRestrictionDefinition().GetUserCaseRestrictionAcces((uint)projectId, CurrentIdentity.DSUserId);
        f.Location = RespondentsManager.RespondentLocation.DataSet.ToString();
        RespondentUpdater.DeleteAllRespondentThreaded(CurrentIdentity.DSUserId, projectId, f, CurrentIdentity.TimeZone, RespondentsManager.ModifLogSource.CC);

        // The OK response carries no count of deleted rows.
        return Request.CreateResponse(HttpStatusCode.OK);
    }
}
