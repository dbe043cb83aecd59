using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    /// <summary>
    /// Represents the controller for managing questionnaire question choice.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireQuestionChoiceController : BaseApiController
    {
        /// <summary>
        /// Retrieves a specific choice from a specific question.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <param name="questionName">The name of the question.</param>
        /// <param name="choiceCode">The code of the choice to retrieve.</param>
        /// <returns>An HttpResponseMessage containing the JSON representation of the choice.</returns>
        [HttpResponseContentType(typeof(Choice))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId, string questionName, string choiceCode)
        {
            //Load
            var question = new DBQuestion(questionnaireId, questionName) { IsTransactionalMode = true };
            var r = question.GetChoice(choiceCode);

            // Return
            return Request.CreateResponse(HttpStatusCode.OK, new Choice
            {
                Code = r.Field<string>("Code"),
                Label = r.Field<string>("Label"),
                HasOpenEnd = r.SafeRead<bool>("AttO"),
            });
        }

        /// <summary>
        /// Deletes a specific choice from a specific question.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <param name="questionName">The name of the question.</param>
        /// <param name="choiceCode">The code of the choice to retrieve.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(int questionnaireId, string questionName, string choiceCode)
        {
            //Save
            var question = new DBQuestion(questionnaireId, questionName) { IsTransactionalMode = true };
            question.RemoveCode(choiceCode, CurrentIdentity.DSUserId);
            question.IsTransactionalMode = false;

            //Return
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
