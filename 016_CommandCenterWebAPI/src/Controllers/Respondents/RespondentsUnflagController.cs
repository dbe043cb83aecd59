/*
 * Unflags the completed respondents of a project that match a case filter. The API filter is
 * converted to a FilterDefinition and given the caller's case restriction. Its location is then
 * set to Completed before RespondentUpdater runs the unflag with the WEB_API log source.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Common.FilterLib;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using Torrira.Data.BusinessProcess.RespondentsManager;
using Torrira.Parser;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    /// <summary>
    /// Represents the controller for unflagging respondents.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class RespondentsUnflagController : BaseApiController
    {
        /// <summary>
        /// Handles the HTTP PUT request to unflag a project respondents.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="caseFilter">The Unflag params.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
        [AuthorizeObject("projectId", "CAN_USE_BROWSER_UNFLAGCOMPLETEDCASES")]
        public HttpResponseMessage Put(int projectId, [FromBody] CaseFilter caseFilter)
        {
            FilterDefinition filterDefinition = CaseFilterConverter.Convert(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, caseFilter);
            // This assignment replaces whatever CaseRestrictionCriterion the converter set with
            // the current user's restriction for this project.
            filterDefinition.CaseRestrictionCriterion = new CaseRestrictionDefinition().GetUserCaseRestrictionAcces((uint)projectId, CurrentIdentity.DSUserId);
            // Location is forced to Completed regardless of what the incoming filter held.
            filterDefinition.Location = RespondentLocation.Completed.ToString();

            RespondentUpdater.UnflagRespondentThreaded(CurrentIdentity.DSUserId, projectId, filterDefinition, CurrentIdentity.TimeZone, ModifLogSource.WEB_API);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
