/*
 * Anonymizes one respondent of a project, picked by its numeric id, and answers OK.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.Data.BusinessProcess;
using Torrira.Framework.Configuration;
using Torrira.NLog;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RespondentsAnonymizeController : BaseApiController
    {
        /// <summary>
        /// These are the same three access checks as the bulk anonymize endpoint.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_READ_PII")]
        [AuthorizeObject("projectId", "DELETE")]
        public HttpResponseMessage Put(int projectId, int respondentId)
        {
            // The updater takes the id as a ten-character zero-padded string, so 42 becomes
            // "0000000042". Ids of ten or more digits pass through unpadded.
            RespondentUpdater.AnonymizeRespondent(CurrentIdentity.DSUserId, projectId, respondentId.ToString().PadLeft(10,'0'), RespondentsManager.ModifLogSource.System);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
