/*
 * Returns one questionnaire change as a QuestionnaireChange, looked up by its change id. The
 * action opens a database client on the system database of the directory's primary SQL server,
 * builds a transaction manager scoped to the questionnaire and the current user, and loads the
 * change row itself. It takes alias, action, status, date and author from the loaded change, and
 * takes parameters from the manager, which a converter reshapes for the response.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Converters;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Attributes;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.Questionnaire;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireChangeController : BaseApiController
    {
        /// <summary>
        /// Gets a questionnaire pending change by id
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="changeId"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(QuestionnaireChange))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("questionnaireId", "READ")]
        public HttpResponseMessage Get(int questionnaireId, int changeId)
        {
            // The same primary-server lookup and client set-up is repeated by the list and discard
            // actions, so all of them read change data from the same database.
            var primarySqlServer = CurrentIdentity.DirectoryServerClient.GetPrimarySqlServer();
            var vxDbClient = new VxDbClient(VxDbType.Sql, primarySqlServer.SqlServer.GetConnectionString(primarySqlServer.SystemDatabase));
            var manager = new QuestionnaireTransactionManager(vxDbClient, questionnaireId, CurrentIdentity.DSUserId);
            // The change row is loaded by changeId alone; questionnaireId only scopes the manager
            // and the READ check on the route.
            var change = new QuestionnaireTransaction(vxDbClient, changeId);
            // Parameters are read through the manager rather than the loaded change, then
            // converted into the API shape on the next statement.
            var changeParameters = manager.GetTransactionParams(changeId);

            // No body other than 200 is produced here; any failure in the loads above surfaces as
            // an exception from this action.
            var result = new QuestionnaireChange
            {
                Id = changeId,
                Alias = change.QuestionAlias,
                Action = change.ActionCommand,
                Status = change.Status,
                Parameters = QuestionnaireChangeParametersConverter.Convert(changeParameters),
                ChangeDate = change.TransactionDate,
                UserId = change.TransactionBy
            };

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
