using Evsano.Framework.Globalization;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;
using Torrira.Service.Internationalization;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    /// <summary>
    /// Represents the controller for managing questionnaire question choices.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireQuestionChoicesController : BaseApiController
    {
        /// <summary>
        /// Retrieves the choices of a question.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <param name="questionName">The name of the question.</param>
        /// <param name="language">The Language</param>
        /// <param name="includePendingChanges">Include pending changes</param>
        /// <returns>An HttpResponseMessage containing the JSON representation of the choices.</returns>
        [HttpResponseContentType(typeof(IEnumerable<Choice>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId, string questionName, string language = "", bool includePendingChanges = true)
        {
            //Load
            var question = new DBQuestion(questionnaireId, questionName);
            question.IsTransactionalMode = true;

            if (string.IsNullOrEmpty(language))
            {
                language = QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            //Build
            List<Choice> result = new List<Choice>();
            if (!string.IsNullOrEmpty(language))
            {
                var choices = question.GetChoices(language, includePendingChanges);
                if (choices != null && choices.Rows.Count > 0)
                    result = choices.Rows.Cast<System.Data.DataRow>().Select(row => new Choice
                    {
                        Code = row.Field<string>("Code").Trim(),
                        Label = row.Field<string>("Label"),
                        CanDelete = row.Field<bool>("IsNewCode"),
                        HasOpenEnd = row.SafeRead<bool>("AttO"),
                    }).ToList();
            }

            //Return
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Saves the choice for a question.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <param name="questionName">The name of the question.</param>
        /// <param name="choice">The choice object.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int questionnaireId, string questionName, [FromBody] Choice choice)
        {
            //Load
            var question = new DBQuestion(questionnaireId, questionName);
            question.IsTransactionalMode = true;

            //Save
            if (string.IsNullOrEmpty(choice.Code))
            {
                var ressourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;
                return new HttpResponseMessage(HttpStatusCode.BadRequest) { ReasonPhrase = ressourceManager.GetStringTranslated("##Global_Error_MissingInformation##", CurrentIdentity.Language) };
            }
            question.AddNewCode(choice.Code, choice.Label ?? "", CurrentIdentity.DSUserId);

            //Return
            question.IsTransactionalMode = false;
            var result = Request.CreateResponse(HttpStatusCode.Created, choice);
            var locationApi = Url.Link("QuestionnaireQuestionChoicesApi", new { project = questionnaireId, question = questionName });
            result.Headers.Location = new System.Uri(Request.RequestUri, locationApi);
            return result;
        }
    }
}
