/*
 * Validates and stores one row answer for a respondent through a ChangeManager, either for the
 * mention given or for every mention from 1 to the question's MaxAnswers.
 * ResponseHelper.ValidateResponse checks each mention before a RespondentResponseChange is created
 * for it. The collected changes are committed with AcceptAllChanges only when the final result is
 * a successful validation, and any other result is mapped to a translated BadRequest message.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.Responses;
using CommandCenter.WebAPI.Converters.Responses;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;
using CommandCenter.API.Enums;
using Evsano.Framework.Security;
using Torrira.Service;
using Torrira.Data;
using Torrira.Business.Respondents.ChangeManager;
using System.Net;
using Evsano.Framework;

namespace CommandCenter.WebAPI.Controllers.Responses
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ResponseRowController : BaseApiController
    {
        /// <summary>
        /// Post response answer supplied
        /// </summary>        
        [HttpResponseContentType(typeof(IEnumerable<ResponseRow>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, string respondentId, [FromBody] ResponseRow responseRow)
        {
            var ressourceManager = InternationalService.Instance.RessourceManagerInstance;
            var respondentHelper = new RespondentHelper(CurrentIdentity, projectId, respondentId);
            // Editability is checked before the body is looked at, so a read-only respondent gets
            // this message even when the row is blank.
            if (!respondentHelper.IsRespondentEditable)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Unauthorized Modification");
            }

            //Validate answer
            if (responseRow == null || string.IsNullOrEmpty(responseRow.Row))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_ROW_BLANK_ERROR##", CurrentIdentity.Language));
            }

            //Create response
            ChangeManager cm = new ChangeManager(projectId);
            DBQuestion question = QuestionnaireManager.GetQuestionnaireForProject(projectId).GetQuestionByAlias(responseRow.Question);

            //Validate response
            string respondent = respondentId.PadLeft(10, '0');
            var responseResult = ResponseHelper.ResponseError.SUCCESSFUL_VALIDATION;
            // Without a mention, the row is applied to each mention slot in turn. For example,
            // MaxAnswers 3 creates changes for mentions 1, 2 and 3, while a MaxAnswers of 0 or
            // less creates none and leaves the result as successful.
            if (!responseRow.Mention.HasValue)
            {
                for (var i = 1; i <= question.MaxAnswers; i++)
                {
                    responseResult = ResponseHelper.ValidateResponse(projectId, respondent, question, i, responseRow.Row);
                    // The loop stops at the first failing mention. Changes already created for
                    // earlier mentions are not accepted here, because AcceptAllChanges is reached
                    // only in the success case.
                    if (responseResult != ResponseHelper.ResponseError.SUCCESSFUL_VALIDATION) break;
                    long matrix = ResponseHelper.GetResponseMatrix(question, responseRow.Row);
                    RespondentResponseChange change = new RespondentResponseChange(projectId, respondent, CurrentIdentity.DSUserId, responseRow.Question, matrix, i);
                    // A missing Content or OpenEnd value is stored as an empty string rather than
                    // null.
                    change.Content = responseRow.Content ?? ""; change.OpenEnd = responseRow.OpenEnd ?? "";
                    cm.CreateChange(respondent, change);
                }
            }
            else
            {
                responseResult = ResponseHelper.ValidateResponse(projectId, respondent, question, responseRow.Mention.Value, responseRow.Row);
                if (responseResult == ResponseHelper.ResponseError.SUCCESSFUL_VALIDATION)
                {
                    long matrix = ResponseHelper.GetResponseMatrix(question, responseRow.Row);
                    RespondentResponseChange change = new RespondentResponseChange(projectId, respondent, CurrentIdentity.DSUserId, responseRow.Question, matrix, responseRow.Mention.Value);
                    change.Content = responseRow.Content ?? ""; change.OpenEnd = responseRow.OpenEnd ?? "";
                    cm.CreateChange(respondent, change);
                }
            }

            //Send error if validation unsuccessful
            switch (responseResult)
            {
                // Each validation failure maps to its own translation key, and any unlisted result
                // falls through to the default invalid-format message.
                case ResponseHelper.ResponseError.INVALID_FORMAT:
                    return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_INVALID_FORMAT##", CurrentIdentity.Language));
                case ResponseHelper.ResponseError.INVALID_LENGTH:
                    return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_INVALID_LENGTH##", CurrentIdentity.Language));
                case ResponseHelper.ResponseError.INVALID_LEVEL_COUNT:
                    return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_INVALID_LEVEL##", CurrentIdentity.Language));
                case ResponseHelper.ResponseError.ROW_ALREADY_EXISTS:
                    return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_ROW_ALREADY_EXISTS##", CurrentIdentity.Language));
                case ResponseHelper.ResponseError.SUCCESSFUL_VALIDATION:
                    // Accepts every change created above in one step; this is the only place where
                    // the ChangeManager's changes are accepted. The reply echoes the submitted row
                    // with 201 Created.
                    cm.AcceptAllChanges(true);
                    return Request.CreateResponse(HttpStatusCode.Created, responseRow);
                default:
                    return Request.CreateResponse(HttpStatusCode.BadRequest, ressourceManager.GetStringTranslated("##BROWSE_INVALID_FORMAT##", CurrentIdentity.Language));
            }

        }
    }
}
