/*
 * Reads and edits the text of one questionnaire screen, in a language that defaults to the
 * questionnaire's primary language. Get returns the screen's id and its first and last variable,
 * and adds the text only when a language is known. Put reads the current text through
 * DBQuestionnaireScreen but records a new text through the questionnaire object's
 * AddNewScreenText, and only when the submitted text, with null treated as empty, differs from the
 * stored text.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Attributes;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireScreenController : BaseApiController
    {
        /// <summary>
        /// Gets a questionnaire screen
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="screenId"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(Screen))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId, int screenId, string language = null)
        {
            var dbScreen = new DBQuestionnaireScreen(questionnaireId, screenId);
            // Transactional mode is set before the first and last question are read from the
            // screen in the initializer below.
            dbScreen.IsTransactionalMode = true;

            if (string.IsNullOrWhiteSpace(language))
            {
                language = QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            // Id, FirstVariable and LastVariable are filled whatever the language, since they come
            // from the screen object alone.
            var result = new Screen()
            {
                Id = screenId,
                FirstVariable = dbScreen.FirstQuestion,
                LastVariable = dbScreen.LastQuestion,
            };

            // Without any language, even after the fallback, Text keeps its default in the
            // response.
            if (!string.IsNullOrWhiteSpace(language)) // screens don't have a language independent data
            {
                result.Text = dbScreen.GetText(language);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Updates a questionnaire screen
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="screenId"></param>
        /// <param name="language"></param>
        /// <param name="screen"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(Screen))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int questionnaireId, int screenId, string language, [FromBody] Screen screen)
        {
            // The questionnaire object is loaded because the change is written through it, while
            // the stored text is read from the screen object.
            var dbQuestionnaire = Torrira.Data.QuestionnaireManager.GetQuestionnaire(questionnaireId);
            var dbScreen = new DBQuestionnaireScreen(questionnaireId, screenId);

            // Both objects are put in transactional mode before the read and the write below.
            dbQuestionnaire.IsTransactionalMode = true;
            dbScreen.IsTransactionalMode = true;

            if (string.IsNullOrWhiteSpace(language))
            {
                language = Torrira.Data.QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            // A request without a body leaves screen null and this line throws a
            // NullReferenceException; a null text compares as "", so it records a change only when
            // the stored text is non-empty.
            var newText = screen.Text ?? string.Empty;
            var dbText = dbScreen.GetText(language);

            // Ordinal comparison; when the texts are equal nothing is written and 200 is still
            // returned.
            if (!newText.Equals(dbText))
            {
                dbQuestionnaire.AddNewScreenText(language, questionnaireId, screenId, newText, CurrentIdentity.DSUserId);
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
