/*
 * Read and edit endpoints for a single respondent of a project, each a thin controller over the
 * Torrira data layer. Most read actions build a ProjectContainer to learn whether A4S is enabled.
 * They then fetch a DataSet for the respondent for one BrowseDetailsEnum section and convert its
 * tables to API models. For users who fail the CanReadPII check, sensitive entries go through
 * SecurityHelper before the response. List results pass through DataTableHelper, which applies
 * offset, limit, sort, search and filter. The write actions also require DATA_BROWSE_MODIFY and
 * delegate to RespondentUpdater or BrowseHelper.
 */
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;

using DirectoryServer.ProjectManagement;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using Torrira.Configuration;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.Respondents;

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentDetailsController : BaseApiController
{
    /// <summary>
    /// Returns the full record of one respondent, or an empty Respondent when the data layer
    /// returns no tables.
    /// </summary>
    [HttpResponseContentType(typeof(IEnumerable<Respondent>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Get(int projectId, int respondentId)
    {
        var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
        // The respondent key is the id as a zero-padded ten-character string, so 42 becomes
        // "0000000042". The same padding appears in the other GetRespondent and DeleteRespondent
        // calls below.
        var RespondentDT = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.Details, projectContainer.EnableA4S);

        Respondent respondent;
        // A non-empty result must hold the respondent as the first row of table 0 and its related
        // rows in table 1, because the converter reads both.
        if (RespondentDT.Tables.Count > 0)
        {
            respondent = RespondentConverter.Convert(RespondentDT.Tables[0].Rows[0], RespondentDT.Tables[1].Rows, CurrentIdentity.Language);
            // Users who fail the PII check have the converted respondent passed through
            // SecurityHelper before it is returned.
            if (!SecurityHelper.CanReadPII(CurrentIdentity))
            {
                SecurityHelper.ObfuscateSingle(respondent);
            }
        }
        else
        {
            // An empty result still answers 200, with a default-constructed Respondent rather than
            // an error status.
            respondent = new Respondent();
        }
        return Request.CreateResponse(HttpStatusCode.OK, respondent);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentModificationsController : BaseApiController
{
    /// <summary>
    /// Returns one respondent's modification log, paged, sorted and filtered by DataTableHelper.
    /// </summary>
    [HttpResponseContentType(typeof(IEnumerable<ModifLog>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Get(int projectId, int respondentId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
    {
        var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
        var RespondentDT = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.ModificationLog, projectContainer.EnableA4S);

        // ToList materialises the converted log. The entries picked by the Where below are
        // therefore the same objects later handed to the paging helper.
        IEnumerable<ModifLog> output = RespondentDT.Tables.Count <= 0
            ? Enumerable.Empty<ModifLog>()
            : ModifLogConverter.Convert(RespondentDT, CurrentIdentity.TimeZone).ToList();

        if (!SecurityHelper.CanReadPII(CurrentIdentity))
        {
            // An entry is selected when its field name is one of the project's private variables
            // for this user.
            var privateVariables = ProjectHelper.GetPrivateVariablesFromProject(projectId, CurrentIdentity.USMUserId);
            // An entry is also selected when its field name equals the localized "Global_Phone"
            // text with each single quote doubled.
            var phoneField = InternationalService.Instance.RessourceManagerInstance.GetResource("Global_Phone", CurrentIdentity.Language).Replace("'", "''");
            SecurityHelper.Obfuscate(output.Where((ModifLog d) => d.FieldName == phoneField || privateVariables.Contains(d.FieldName)));
        }

        return Request.CreateResponse(DataTableHelper.GetDataTableResult(output, CurrentIdentity.Language, offset, limit, sort, search, filter, isCaseInsensitive: true));
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentNoteController : BaseApiController
{
    /// <summary>
    /// Converts the Notes section with NotesConverter and pages it; there is no PII step here.
    /// </summary>
    [HttpResponseContentType(typeof(IEnumerable<Note>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Get(int projectId, int respondentId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
    {
        var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
        var RespondentDT = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.Notes, projectContainer.EnableA4S);
        var output = RespondentDT.Tables.Count > 0 ? NotesConverter.Convert(RespondentDT) : Enumerable.Empty<Note>();

        return Request.CreateResponse(DataTableHelper.GetDataTableResult(output, CurrentIdentity.Language, offset, limit, sort, search, filter, isCaseInsensitive: true));
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentNotesController : BaseApiController
{
    /// <summary>
    /// Same query and paging as RespondentNoteController, exposed under a second controller name.
    /// </summary>
    [HttpResponseContentType(typeof(IEnumerable<Note>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Get(int projectId, int respondentId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
    {
        var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
        var RespondentDT = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.Notes, projectContainer.EnableA4S);
        var output = RespondentDT.Tables.Count > 0 ? NotesConverter.Convert(RespondentDT) : Enumerable.Empty<Note>();

        return Request.CreateResponse(DataTableHelper.GetDataTableResult(output, CurrentIdentity.Language, offset, limit, sort, search, filter, isCaseInsensitive: true));
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentStratasController : BaseApiController
{
    /// <summary>
    /// Returns the strata as a plain list with 200, with no paging parameters and no PII step.
    /// </summary>
    [HttpResponseContentType(typeof(IEnumerable<Strata>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Get(int projectId, int respondentId)
    {
        var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
        var RespondentDT = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.Stratas, projectContainer.EnableA4S);
        var output = RespondentDT.Tables.Count > 0 ? StratasConverter.Convert(RespondentDT) : Enumerable.Empty<Strata>();

        return Request.CreateResponse(HttpStatusCode.OK, output);
    }
}

/// <summary>
/// This is the only controller in this file without an ApiExplorerSettings attribute, so it is not
/// hidden from the API explorer.
/// </summary>
public class RespondentHistoryController : BaseApiController
{
    [HttpResponseContentType(typeof(IEnumerable<Historic>))]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    public HttpResponseMessage Get(int projectId, int respondentId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
    {
        var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
        var RespondentDT = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.History, projectContainer.EnableA4S);
        // HistoricConverter receives the DataSet without the table-count check the other actions
        // make. The list is materialised so the PII step and the paging helper see the same
        // entries.
        var output = HistoricConverter.Convert(projectId, RespondentDT, CurrentIdentity.Language).ToList();
        if (!SecurityHelper.CanReadPII(CurrentIdentity))
        {
            SecurityHelper.Obfuscate(output);
        }

        // When the context config defines WebAPI_RespondentHistory_MaxLimit, the page size is
        // capped. With a max of 500, a limit of 1000 becomes 500, a missing limit becomes 500, and
        // 200 stays 200. Without the key, limit passes through unchanged, null included.
        if (ConfigManager.ApplicationConfig.TryGetContextInt("WebAPI_RespondentHistory_MaxLimit", CurrentIdentity.Context, out int maxLimit))
        {
            limit = limit.HasValue ? Math.Min(limit.Value, maxLimit) : maxLimit;
        }


        return Request.CreateResponse(DataTableHelper.GetDataTableResult(output, CurrentIdentity.Language, offset, limit, sort, search, filter, isCaseInsensitive: true));
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentsResetDataController : BaseApiController
{
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentResetLocationController : BaseApiController
{
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentResetController : BaseApiController
{
    /// <summary>
    /// Deletes the respondent through RespondentUpdater with the true flag and the CC
    /// modification-log source, then answers 200 with no body.
    /// </summary>
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "DATA_BROWSE_MODIFY")]
    public HttpResponseMessage Put(int projectId, int respondentId)
    {
        RespondentUpdater.DeleteRespondent(CurrentIdentity.DSUserId, projectId, respondentId.ToString().PadLeft(10, '0'), true, RespondentsManager.ModifLogSource.CC);
        return Request.CreateResponse(HttpStatusCode.OK);
    }
}

[ApiExplorerSettings(IgnoreApi = true)]
public class RespondentFindAndReplaceController : BaseApiController
{
    /// <summary>
    /// Applies a find-and-replace to one respondent through BrowseHelper and returns BrowseHelper's
    /// result. Here the id is passed as an int rather than as the padded string.
    /// </summary>
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
    [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
    [AuthorizeObject("projectId", "DATA_BROWSE_MODIFY")]
    public HttpResponseMessage Put(int projectId, int respondentId, [FromBody] CommandCenter.API.Definition.Browse.BrowseFindReplaceParams browseFindReplaceParams)
    {
        var replaced = BrowseHelper.Replace(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, CurrentIdentity.Language, respondentId, browseFindReplaceParams, CurrentIdentity.DirectoryServerClient);
        return Request.CreateResponse(HttpStatusCode.OK, replaced);
    }
}
