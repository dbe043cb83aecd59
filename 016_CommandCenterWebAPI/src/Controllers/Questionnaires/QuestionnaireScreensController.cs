/*
 * Lists all screens of a questionnaire with their id and first and last variable, without texts,
 * so no language parameter is taken. The questionnaire is loaded through QuestionnaireManager, and
 * each entry of its screen list becomes a Screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireScreensController : BaseApiController
    {
        /// <summary>
        /// Gets questionnaire screens
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<Screen>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId)
        {
            var dbQuestionnaire = Torrira.Data.QuestionnaireManager.GetQuestionnaire(questionnaireId);

            // The Select is lazy, so the screen list is projected when the response content is
            // serialized, after this method has returned.
            var result = dbQuestionnaire.GetScreenList().Select(s => new Screen()
            {
                Id = s.ScreenId,
                FirstVariable = s.FirstQuestion,
                LastVariable = s.LastQuestion
            });

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
