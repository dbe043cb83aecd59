/*
 * Lists the changes of a questionnaire as a paged, sorted and searched table result. Rows come
 * from the transaction manager as DataTables: either the rows for one requested status, or, with
 * no status, the pending rows merged with the rows GetTransactions returns. Each row becomes a
 * QuestionnaireChange, and DataTableHelper applies offset, limit, sort and search in the current
 * user's language. Parameters are loaded only for the items left on the returned page, one manager
 * call per item.
 */
using System.Collections.Generic;
using System.Linq;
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
    public class QuestionnaireChangesController : BaseApiController
    {
        /// <summary>
        /// Gets a questionnaire pending changes
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<QuestionnaireChange>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("questionnaireId", "READ")]
        public HttpResponseMessage Get(
            int questionnaireId,
            QuestionnaireChangeStatusType? status = null,
            int? offset = null, int? limit = null,
            string sort = null, string search = null)
        {
            var primarySqlServer = CurrentIdentity.DirectoryServerClient.GetPrimarySqlServer();
            var vxDbClient = new VxDbClient(VxDbType.Sql, primarySqlServer.SqlServer.GetConnectionString(primarySqlServer.SystemDatabase));
            var manager = new QuestionnaireTransactionManager(vxDbClient, questionnaireId, CurrentIdentity.DSUserId);
            System.Data.DataTable dtChanges;
            // With a status the caller gets only that status; without one, the next branch builds
            // a combined table.
            if (status.HasValue)
            {
                dtChanges = manager.GetTransactions(CurrentIdentity.TimeZone, status.Value);
            }
            else
            {
                dtChanges = manager.GetPendingTransactions(CurrentIdentity.TimeZone);
                // DataTable.Merge adds the second table's rows into dtChanges; when the tables
                // define a primary key, rows with equal keys update the existing row instead of
                // adding a new one.
                dtChanges.Merge(manager.GetTransactions(CurrentIdentity.TimeZone));
            }

            // The Select is lazy, so these conversions run only when DataTableHelper enumerates
            // the sequence.
            var result = dtChanges.Rows.Cast<System.Data.DataRow>()
                .Select(row => new QuestionnaireChange()
                {
                    Id = row.Field<int>("transactionId"),
                    Alias = row.Field<string>("questionAlias"),
                    Action = (QuestionnaireChangeActionType)System.Enum.Parse(typeof(QuestionnaireChangeActionType), row.Field<string>("actionCommand"), ignoreCase: true),
                    Status = (QuestionnaireChangeStatusType)row.Field<int>("status"),
                    ChangeDate = row.Field<System.DateTime>("transactionDate"),
                    UserId = row.Field<int>("transactionBy"),
                    UserName = row.Field<string>("UserName")
                });

            // Paging runs before parameters are attached, so a page of 20 out of 500 rows costs 20
            // parameter queries rather than 500.
            var dataTableResult = DataTableHelper.GetDataTableResult<QuestionnaireChange>(result, CurrentIdentity.Language, offset, limit, sort, search);
            foreach (var item in dataTableResult.Data)
            {
                var changeParameters = manager.GetTransactionParams(item.Id);
                item.Parameters = QuestionnaireChangeParametersConverter.Convert(changeParameters);
            }

            return Request.CreateResponse(dataTableResult);
        }
    }
}
