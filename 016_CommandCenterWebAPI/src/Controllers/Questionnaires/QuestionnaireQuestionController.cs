/*
 * Reads and edits one question, returned as a Variable, in a given language. Both actions build a
 * DBQuestion for the question name in transactional mode and fall back to the questionnaire's
 * primary language when no language is given. Get fills the texts, the structural properties and
 * the choice list; Put compares the message, short label, long label and each submitted choice
 * label with the current value and records a pending change only where the text differs. Null
 * texts in the request are treated as empty strings, so they count as a change whenever the stored
 * value is non-empty.
 */
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using Variable = CommandCenter.API.Definition.Variable;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireQuestionController : BaseApiController
    {
        /// <summary>
        /// Gets a Question in specific language
        /// If the string are null, those belong to the language are not defined. 
        /// The update endpoints don't support updates to lables that are not defined (null).
        /// While one can set the currently defined string values to "", that ill mean they are changed to "string.empty".
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="questionName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(Variable))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId, string questionName, string language = null)
        {
            var dbQuestion = new DBQuestion(questionnaireId, questionName, int.MinValue, null, null, null, null, null, null, null, null);
            // Set before the first read, so every Get* call in this action runs in transactional
            // mode.
            dbQuestion.IsTransactionalMode = true;

            // The fallback happens before the check below; only when the primary language is also
            // blank is the question returned with just its name.
            if (string.IsNullOrWhiteSpace(language))
            {
                language = QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            var result = new Variable()
            {
                Name = questionName,
            };

            // Structural values such as MatrixNo or ChoiceCount are also read only inside this
            // block, so with no language they keep their defaults.
            if (!string.IsNullOrWhiteSpace(language)) // variables don't have a language independent data
            {
                result.Message = dbQuestion.GetMessage(language);
                result.ShortLabel = dbQuestion.GetShortLabel(language);
                result.LongLabel = dbQuestion.GetLongLabel(language);

                result.MultipleMention = dbQuestion.IsMultiple;
                result.MatrixNo = dbQuestion.MatrixNo;
                result.MatrixLength = dbQuestion.MatrixLength;
                result.MinAnswer = dbQuestion.MinAnswers;
                result.MaxAnswer = dbQuestion.MaxAnswers;
                result.CodeWidth = dbQuestion.CodeWidth;
                result.ChoiceCount = dbQuestion.ChoiceCount;

                // Choices come from GetPendingChoices, so the listed labels can include changes
                // that are still pending.
                var choices = dbQuestion.GetPendingChoices(language, language);
                // Choices stays unset when the table is null or has no rows, so a question without
                // choices serializes with its default rather than an empty array.
                if (choices != null && choices.Rows.Count > 0)
                {
                    result.Choices = choices.Rows.Cast<DataRow>()
                        .Select(row => new Choice()
                        {
                            Code = row.Field<string>("Code"),
                            Label = row.Field<string>("Label")
                        })
                        .ToArray();
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Updates a question in specific language
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="questionName"></param>
        /// <param name="language"></param>
        /// <param name="variable"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(Variable))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int questionnaireId, string questionName, string language, [FromBody] Variable variable)
        {
            var dbQuestion = new DBQuestion(questionnaireId, questionName, int.MinValue, null, null, null, null, null, null, null, null);
            // Same mode as in Get, set before the current values are read for comparison.
            dbQuestion.IsTransactionalMode = true;

            if (string.IsNullOrWhiteSpace(language))
            {
                language = QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            // A request without a body leaves variable null and this line throws a
            // NullReferenceException; the texts are checked in the order message, short label,
            // long label, then choices.
            var newMessage = variable.Message ?? string.Empty;
            var dbMessage = dbQuestion.GetMessage(language);
            // Ordinal comparison: a stored "Age" against a submitted "age" records a new message,
            // and equal text records nothing.
            if (!newMessage.Equals(dbMessage))
            {
                dbQuestion.AddNewMessage(language, newMessage, CurrentIdentity.DSUserId);
            }

            var newShortLabel = variable.ShortLabel ?? string.Empty;
            var dbShortLabel = dbQuestion.GetShortLabel(language);
            if (!newShortLabel.Equals(dbShortLabel))
            {
                dbQuestion.AddNewShortLabel(language, newShortLabel, CurrentIdentity.DSUserId);
            }

            var newLongLabel = variable.LongLabel ?? string.Empty;
            var dbLongLabel = dbQuestion.GetLongLabel(language);
            if (!newLongLabel.Equals(dbLongLabel))
            {
                dbQuestion.AddNewLongLabel(language, newLongLabel, CurrentIdentity.DSUserId);
            }

            // A null Choices list leaves every choice label as it is; an empty list has the same
            // effect.
            if (variable.Choices != null)
            {
                // The pending choice table is fetched once and reused for every submitted choice
                // instead of being queried per code.
                var pendingChoices = dbQuestion.GetPendingChoices(language);
                foreach (var choice in variable.Choices)
                {
                    var newChoiceLabel = choice.Label ?? string.Empty;
                    // The current label is looked up by code in the pending table, so a label
                    // already changed but not committed is the one compared against.
                    var dbLabel = dbQuestion.GetLastChoiceLabel(pendingChoices, choice.Code, language);
                    if (!newChoiceLabel.Equals(dbLabel))
                    {
                        // Each differing label becomes its own pending change under the current
                        // user.
                        dbQuestion.ChangeChoiceLabel(choice.Code, language, newChoiceLabel, CurrentIdentity.DSUserId);
                    }
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
