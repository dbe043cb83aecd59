/*
 * Bulk respondent actions for the data browser: queueing an A4S upload, project-wide
 * find-and-replace search, pre-assignment and assignment to agents, counting and deactivation.
 * Every action checks the Client role and a project right. All but the GET count also require
 * USE_DATA_BROWSER, and most add a per-action right. Each then delegates to BrowseHelper, the data
 * layer or the integration service and answers 200. The upload action converts the client's
 * CaseFilter with the caller's user id and time zone before serialising it.
 */
using CommandCenter.API.Definition.Browse;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;

using Newtonsoft.Json;

using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using Torrira.Service.IntegrationService.Data;
using Torrira.Service.IntegrationService.Proxies;
using Torrira.Service.IntegrationService.Tasks;

namespace CommandCenter.WebAPI.Controllers.Respondents;

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsUploadToA4SController : BaseApiController
{
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "DATA_BROWSE_MODIFY")]
    public HttpResponseMessage Put(int projectId, [FromBody] CommandCenter.API.Definition.Browse.RespondentUploadToA4SParams respondentUploadToA4SParams)
    {
        // The upload is not run here. A task record is created with Waiting status, scheduled for
        // the current UTC time, with the converted filter and the auto-delete days serialised as
        // JSON in Parameters. The response is sent once the record is created.
        var integrationServiceTask = new IntegrationServiceDataManager();

        integrationServiceTask.CreateTask(new IntegrationTaskDTO
        {
            ProxyType = ProxyType.Adapter,
            Type = TaskType.UploadRespondentToA4S,
            ProjectId = projectId,
            Parameters = JsonConvert.SerializeObject(new UploadRespondentsTask.UploadRespondentsSettings()
            {
                FilterDefinitionDataSet = CommandCenter.WebAPI.Converters.CaseFilter.CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, respondentUploadToA4SParams.CaseFilter).GetFilterDefinitionDataSet(),
                NumberOfDaysInactiveBeforeRespondentAutoDelete = respondentUploadToA4SParams.NumberOfDaysInactiveBeforeRespondentAutoDelete,
            }),
            ScheduleDateTime = System.DateTime.UtcNow,
            Status = TaskStatus.Waiting,
            CreatedBy = CurrentIdentity.DSUserId,
            CreationDate = System.DateTime.UtcNow
        });


        return Request.CreateResponse(HttpStatusCode.OK);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsFindAndReplaceController : BaseApiController
{
    /// <summary>
    /// Returns find-and-replace search results across the project, paged by DataTableHelper. Unlike
    /// the single-respondent list actions, no filter argument is passed to it.
    /// </summary>
    [HttpResponseContentType(typeof(IEnumerable<FindAndReplace>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "CC_FINDREPL_BROWSER")]
    public HttpResponseMessage Post(int projectId, [FromBody] CommandCenter.API.Definition.Browse.BrowseFindReplaceParams browseFindReplaceParams, int? offset = null, int? limit = null, string sort = null, string search = null)
    {
        var results = BrowseHelper.GetFindReplaceResult(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, browseFindReplaceParams);
        if (!SecurityHelper.CanReadPII(CurrentIdentity))
        {
            // For users who fail the PII check, results on the project's private variables are
            // dropped. ToList materialises those variable names once before the filter uses them.
            var privateQuestions = ProjectHelper.GetPrivateVariablesFromProject(projectId, CurrentIdentity.DSUserId).ToList();
            results = results.Where(r => !privateQuestions.Contains(r.VariableName));
        }
        return Request.CreateResponse(DataTableHelper.GetDataTableResult(results, CurrentIdentity.Language, offset, limit, sort, search, isCaseInsensitive: true));
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsPreassignController : BaseApiController
{
    /// <summary>
    /// Hands the pre-assignment parameters to BrowseHelper with the caller's ids, time zone and
    /// directory client. This action requires USE_CAPI_ASSIGN_SAMPLE.
    /// </summary>
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "USE_CAPI_ASSIGN_SAMPLE")]
    public HttpResponseMessage Put(int projectId, [FromBody] RespondentPreAssignParams respondentPreassignParams)
    {
        BrowseHelper.PreAssignRespondentsToAgent(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, respondentPreassignParams, CurrentIdentity.DirectoryServerClient);
        return Request.CreateResponse(HttpStatusCode.OK);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsAssignController : BaseApiController
{
    /// <summary>
    /// Requires the same rights as pre-assignment; BrowseHelper.AssignRespondentsToAgent does the
    /// work.
    /// </summary>
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "USE_CAPI_ASSIGN_SAMPLE")]
    public HttpResponseMessage Put(int projectId, [FromBody] RespondentAssignParams respondentAssignParams)
    {
        BrowseHelper.AssignRespondentsToAgent(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, respondentAssignParams, CurrentIdentity.DirectoryServerClient);
        return Request.CreateResponse(HttpStatusCode.OK);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsCountController : BaseApiController
{
    /// <summary>
    /// POST counts the rows matching the posted case filter and variables through the respondents
    /// view manager, returned as a long.
    /// </summary>
    [HttpResponseContentType(typeof(long))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Post(int projectId, [FromBody] CommandCenter.API.Definition.Browse.BrowseParams browseParams)
    {
        var respondentsViewManager = BrowseHelper.GetRespondentsViewManager(projectId, browseParams.CaseFilter, browseParams.Variables, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, CurrentIdentity.DirectoryServerClient);
        long count = respondentsViewManager.RowCount();
        return Request.CreateResponse(HttpStatusCode.OK, count);
    }

    /// <summary>
    /// GET counts every respondent of the project as an int. It needs only the READ right on the
    /// project, not USE_DATA_BROWSER.
    /// </summary>
    [HttpResponseContentType(typeof(int))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "READ")]
    public HttpResponseMessage Get(int projectId)
    {
        int count = Torrira.Data.Respondents.GetRespondentCount(projectId);
        return Request.CreateResponse(HttpStatusCode.OK, count);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsDeactivateController : BaseApiController
{
    /// <summary>
    /// Passes the deactivation parameters to BrowseHelper.ChangeRespondentsStates; this action
    /// requires USE_SAMPLE_DEACTIVATION.
    /// </summary>
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "USE_SAMPLE_DEACTIVATION")]
    public HttpResponseMessage Put(int projectId, [FromBody] RespondentDeactivateParams respondentDeactivateParams)
    {
        BrowseHelper.ChangeRespondentsStates(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, respondentDeactivateParams, CurrentIdentity.DirectoryServerClient);
        return Request.CreateResponse(HttpStatusCode.OK);
    }
}
