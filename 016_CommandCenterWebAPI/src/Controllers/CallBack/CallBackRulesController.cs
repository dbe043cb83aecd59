/*
 * Lists and edits a project's basic callback rules. GET fills the rules, converts them to Rule
 * objects and adds a result description, an interviewer name and a CanBeDeleted flag, using the
 * interviewer project's interruption codes, agents and mandatory result codes. It then pages,
 * sorts and searches the list. PUT loads the stored rules and checks each submitted rule against
 * them. It swaps in each submitted rule for the row with the same Id, saves the whole table in one
 * update and notifies project settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.CallBack;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using CommandCenter.Data;
using Torrira.Business.Exceptions;
using CommandCenter.WebAPI.Converters;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Converters.CallBack;
using DataTableConverter = CommandCenter.WebAPI.Converters.DataTableConverter;

namespace CommandCenter.WebAPI.Controllers.CallBack
{
    public class CallBackRulesController : BaseApiController
    {
        /// <summary>
        /// The table name is used both for the fill in GET and for the save in PUT.
        /// </summary>
        private const string TableName = "CallBackRule";

        [HttpResponseContentType(typeof(IEnumerable<Rule>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            // The interviewer project id is fetched once and reused for codes, agents and
            // mandatory result codes.
            uint interviewerProjectId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            CallBackRule callbackrule = new CallBackRule();
            DataSet dstCallBackRules = new DataSet();
            callbackrule.FillRules((uint)projectId, CurrentIdentity.DSUserId, dstCallBackRules, TableName);

            var result = DataTableConverter.Convert<Rule>(dstCallBackRules).ToArray();
            if (result != null && result.Length != 0)
            {
                DataSet dstResultCode = new DataSet();

                QuestionnaireManager.GetProjectInterruptionCodes((int)interviewerProjectId, dstResultCode, "CodeInterop");
                // Having no table and having an empty one both become null for the result-code
                // lookup.
                DataTable codeDatatable = dstResultCode.Tables.Count == 0 || dstResultCode.Tables["CodeInterop"].Rows.Count == 0
                    ? null
                    : dstResultCode.Tables["CodeInterop"];

                DataTable interviewers = Agents.GetAgentsList(interviewerProjectId);

                // The mandatory result codes decide below which rules may not be deleted.
                IEnumerable<string> mResultCodes = CallBackHelper.GetMandatoryResultCodes((int)interviewerProjectId);

                foreach (var rule in result)
                {
                    // Here the interviewer project id is passed, and the interviewer name is
                    // looked up with a null language.
                    rule.ResultDescription = CallBackHelper.GetSelectedResultCode(codeDatatable, (int)interviewerProjectId, rule.Result);
                    rule.InterviewerDescription = CallBackHelper.GetSelectedInterviewerName(interviewers, (int)interviewerProjectId, rule.Interviewer, null);
                    // A rule is locked only when its Count is 1 and its Result is a mandatory
                    // code. With Count 2 and the same mandatory code, CanBeDeleted stays true.
                    rule.CanBeDeleted = !(rule.Count == 1 && mResultCodes.Contains(rule.Result));
                }
            }

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(result, CurrentIdentity.Language, offset, limit, sort, search));
        }

        public HttpResponseMessage Put(int projectid, [FromBody] IEnumerable<Rule> rules)
        {
            CallBackRule rule1 = new CallBackRule();
            // The stored rules serve both as the reference set for validation and as the table
            // that is edited and saved.
            DataSet dstCallBackRules = rule1.GetRules((uint)projectid);


            //Do restriction check convert to rules
            IEnumerable<Rule> lstrules = DataTableConverter.Convert<Rule>(dstCallBackRules);

            foreach (var rule in rules)
            {
                // Each rule is checked against the rules as stored. The first rule that fails
                // throws LocalizableException with its result code, and nothing is saved because
                // UpdateRules runs only after the loop.
                if (!CallBackHelper.ValidateCallBackDefautFrequency(rule, lstrules))
                    throw new LocalizableException("CallBack_InvalidRule", rule.Result);
                //Delete existing row
                dstCallBackRules.Tables[0].Delete($"Id = {rule.Id}");
                // AcceptChanges commits the deletion in memory before the replacement row is
                // imported.
                dstCallBackRules.Tables[0].AcceptChanges();
                //Add modified rows
                DataRow datarow = RuleConverter.Convert(rule);
                // The imported row takes the place of the removed one. A rule whose Id matched no
                // stored row is simply added.
                dstCallBackRules.Tables[0].ImportRow(datarow);
            }

            dstCallBackRules.Tables[0].TableName = TableName;
            // The edited table is written in one update call for the current directory user.
            rule1.UpdateRules((uint)projectid, CurrentIdentity.DSUserId, dstCallBackRules, dstCallBackRules.Tables[0].TableName);

            // Project settings are notified after the update, and the response is 200 with no
            // body.
            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectid);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
