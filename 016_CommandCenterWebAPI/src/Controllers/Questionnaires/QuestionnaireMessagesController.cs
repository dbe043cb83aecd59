/*
 * Reads and edits the per-language error messages of a questionnaire; both actions require
 * USE_TRANSLATION on the questionnaire. Each action opens the messages in transactional mode and
 * falls back to the questionnaire's primary language when none is given. Get maps the rows of the
 * first returned table to Message objects; Put compares each submitted text with the stored one
 * and records a pending change only for the texts that differ, answering 200 with no body.
 */
using System.Collections.Generic;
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
    public class QuestionnaireMessagesController : BaseApiController
    {
        /// <summary>
        /// Gets a questionnaire messages
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<Message>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("questionnaireId", "USE_TRANSLATION")]
        public HttpResponseMessage Get(int questionnaireId, string language = null)
        {
            var dbQE = new DBQuestionnaireErrorMessages(questionnaireId);
            // Set before any read, so GetErrorMessages below and the reads in Put run in this
            // mode.
            dbQE.IsTransactionalMode = true;

            // Only an absent or whitespace language is replaced; any other value is passed through
            // as given.
            if (string.IsNullOrWhiteSpace(language))
            {
                language = QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            // Only the first table of the returned DataSet is read, and ToArray runs the query
            // here rather than during serialization.
            var result = dbQE.GetErrorMessages(language)
                .Tables[0].Rows.Cast<DataRow>()
                .Select(row => new Message()
                {
                    Id = row.Field<int>("errorid"),
                    Text = row.Field<string>("errortext"),
                }).ToArray();

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Updates a questionnaire messages
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="language"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(Variable))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("questionnaireId", "USE_TRANSLATION")]
        public HttpResponseMessage Put(int questionnaireId, string language, [FromBody] IEnumerable<Message> messages)
        {
            var dbQE = new DBQuestionnaireErrorMessages(questionnaireId);
            dbQE.IsTransactionalMode = true;

            if (string.IsNullOrWhiteSpace(language))
            {
                language = QuestionnaireManager.GetQuestionnairePrimaryLanguage(questionnaireId);
            }

            // A request without a body leaves messages null, and this loop then throws a
            // NullReferenceException.
            foreach (var item in messages)
            {
                // A null text counts as empty, so sending null for a stored "Welcome" records a
                // change to "", while null against a stored "" records nothing.
                var newErrorText = item.Text ?? string.Empty;
                var dbErrorText = dbQE.GetErrorMessage(item.Id, language);

                // The comparison is ordinal and case-sensitive, so "Error" against a stored
                // "error" records a change; a null stored value always differs from the new text.
                if (!newErrorText.Equals(dbErrorText))
                {
                    // Writes a pending change under the current user rather than updating the
                    // message directly; the id is passed as its decimal string.
                    dbQE.SetPendingErrorMessage(language, item.Id.ToString(), newErrorText, CurrentIdentity.DSUserId);
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
