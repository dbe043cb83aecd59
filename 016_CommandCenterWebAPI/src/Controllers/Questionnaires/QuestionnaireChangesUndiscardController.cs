using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.Questionnaire;
using Torrira.Service.Framework;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    /// <summary>
    /// Represents the controller for undo changes from a questionnaire.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireChangesUndiscardController : BaseApiController
    {
        /// <summary>
        /// Undiscards changes for a questionnaire.
        /// </summary>
        /// <param name="questionnaireId">The ID of the questionnaire.</param>
        /// <param name="changeIds">The changes to remove the discard from.</param>
        /// <returns>An HttpResponseMessage indicating the success of the operation.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("questionnaireId", "COMMIT_PENDINGTRANSACTION")]
        public HttpResponseMessage Post(int questionnaireId, [FromBody] int[] changeIds)
        {
            var primaryServer = CurrentIdentity.DirectoryServerClient.GetPrimarySqlServer();
            QuestionnaireTransactionManager transactionManager = new QuestionnaireTransactionManager(new VxDbClient(VxDbType.Sql, primaryServer.SqlServer.GetConnectionString(primaryServer.SystemDatabase, true)), questionnaireId, CurrentIdentity.DSUserId);
            foreach (var changeId in changeIds)
            {
                transactionManager.RevertTransaction(changeId);
            }
            //Return
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
