using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using Variable = CommandCenter.API.Definition.Variable;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    /// <summary>
    /// Represents the controller for managing questionnaire interruption codes.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireInterruptionCodesController : BaseApiController
    {
        /// <summary>
        /// Retrieves the interruption codes of a questionnaire.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <returns>The HTTP response message.</returns>
        [HttpResponseContentType(typeof(IEnumerable<Variable>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int questionnaireId)
        {
            //Load
            var interruptionCodes = DataManager.QuestionnaireData.GetInterruptionCodes(questionnaireId).Rows.Cast<System.Data.DataRow>().Select(row => new Variable
            {
                Name = row.Field<string>("code"),
                Alias = row.Field<string>("CODETEXT")
            }).ToList();

            //Return
            return Request.CreateResponse(HttpStatusCode.OK, interruptionCodes);
        }
    }
}
