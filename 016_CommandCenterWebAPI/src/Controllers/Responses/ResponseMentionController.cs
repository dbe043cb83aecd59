/*
 * Adds one answer for a respondent, but only when no answer exists yet for the same question,
 * matrix and mention. RespondentHelper first checks that the respondent can be edited.
 * ResponseHelper.ResponseExists then looks up the padded respondent id. Only a miss is handed to
 * ResponseHelper.InsertOrUpdateAnswer, and an existing entry yields a translated duplicate-mention
 * error.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.Responses;
using CommandCenter.WebAPI.Converters.Responses;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.Service;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Responses
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ResponseMentionController : BaseApiController
    {
        /// <summary>
        /// Post response answer supplied
        /// </summary>                
        [HttpResponseContentType(typeof(IEnumerable<ResponseRow>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, string respondentId, [FromBody] Response response)
        {
            var ressourceManager = InternationalService.Instance.RessourceManagerInstance;
            var respondentHelper = new RespondentHelper(CurrentIdentity, projectId, respondentId);
            // A respondent that cannot be edited stops the request before any lookup, with a fixed
            // message that is not translated.
            if (!respondentHelper.IsRespondentEditable)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Unauthorized Modification");
            }
            // The lookup uses the helper's leading-zero form of the id, while the insert below
            // receives the raw respondentId.
            if (!ResponseHelper.ResponseExists(projectId, respondentHelper.RespondentIdWithLeadingZero, response.Question, response.Matrix, response.Mention))
            {
                return ResponseHelper.InsertOrUpdateAnswer(Request, CurrentIdentity, projectId, respondentId, response);
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_DUPLICATE_MENTION##", CurrentIdentity.Language));
            }
        }
    }
}
