/*
 * Starts anonymization of every respondent in a project that a client-supplied case filter
 * selects. The filter is first converted with the caller's user id and time zone into the form
 * RespondentUpdater takes, then handed to the threaded bulk anonymizer.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Filters;
using Torrira.Data.BusinessProcess;
using Torrira.Framework.Configuration;
using Torrira.NLog;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RespondentsAnonymizeAllController : BaseApiController
    {
        /// <summary>
        /// Callers need the Client role, the CAN_READ_PII feature and DELETE rights on the given
        /// projectId.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_READ_PII")]
        [AuthorizeObject("projectId", "DELETE")]
        public HttpResponseMessage Put(int projectId, [FromBody] CaseFilter caseFilter)
        {
            var filter = CaseFilterConverter.Convert(projectId,CurrentIdentity.DSUserId,CurrentIdentity.TimeZone,caseFilter);
            // The change is logged with source System rather than as a user edit. No result is
            // checked; OK follows as soon as this call returns.
            RespondentUpdater.AnonymizeAllRespondentThreaded(CurrentIdentity.DSUserId, projectId, filter,CurrentIdentity.TimeZone, RespondentsManager.ModifLogSource.System);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
