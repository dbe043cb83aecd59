/*
 * Serves a project's callback extended rules over HTTP. GET fills the rules through CallBackRule,
 * converts them to ExtendedRule objects, and adds readable descriptions for each rule's new result
 * code and interviewer before paging, sorting and searching them. POST appends a rule to the
 * stored set and can move it to a requested position. It then saves the whole table, reads the
 * rules back to get the new Id, and notifies project settings. Result codes and agents are looked
 * up under the interviewer project id that the directory server returns, not under the requested
 * project id.
 */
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
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.CallBack;

namespace CommandCenter.WebAPI.Controllers.CallBack
{
    public class CallBackExtendedRulesController : BaseApiController
    {
        /// <summary>
        /// The same table name is used for the fill in GET and for the save in POST, so the update
        /// call finds the rows under the name they were loaded with.
        /// </summary>
        private const string TableName = "ExtendedRules";
        /// <summary>
        /// Name of the table that receives the project's interruption codes, which are used to
        /// describe each rule's new result.
        /// </summary>
        private const string CodeTableName = "CodeInterop";

        [HttpResponseContentType(typeof(IEnumerable<ExtendedRule>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null,
            string search = null)
        {
            CallBackRule callbackrule = new CallBackRule();
            DataSet dstCallBackExtendedRules = new DataSet();
            callbackrule.FillExtendedRules((uint)projectId, CurrentIdentity.DSUserId, dstCallBackExtendedRules, TableName);

            var result = DataTableConverter.Convert<ExtendedRule>(dstCallBackExtendedRules).ToArray();
            // Codes and agents are only queried when at least one rule came back, so an empty
            // project skips those lookups.
            if (result != null && result.Length != 0)
            {
                uint interviewerProjectId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
                DataSet dstResultCode = new DataSet();
                QuestionnaireManager.GetProjectInterruptionCodes((int)interviewerProjectId, dstResultCode, CodeTableName);

                // Having no table and having an empty table both become null, so the lookup helper
                // receives one value that means there are no codes.
                DataTable codeDatatable = dstResultCode.Tables.Count==0 || dstResultCode.Tables[CodeTableName].Rows.Count==0
                    ? null
                    : dstResultCode.Tables[CodeTableName];
                DataTable interviewers = Agents.GetAgentsList(interviewerProjectId);

                foreach (var rule in result)
                {
                    // The requested projectId and the caller's language are passed here, whereas
                    // the basic rules controller passes the interviewer project id and no
                    // language.
                    rule.NewResultDescription = CallBackHelper.GetSelectedResultCode(codeDatatable, projectId, rule.NewResult);
                    rule.InterviewerDescription = CallBackHelper.GetSelectedInterviewerName(interviewers, projectId, rule.Interviewer, CurrentIdentity.Language);
                }
            }

            // DataTableHelper applies offset, limit, sort and search to the array after every rule
            // has its descriptions filled in.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(result, CurrentIdentity.Language, offset, limit, sort, search));
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, [FromBody] ExtendedRule extendedRule)
        {
            CallBackRule callbackrule = new CallBackRule();
            // The stored rules are loaded so the new rule can be appended to the full set and
            // saved with it.
            DataSet dstCallBackExtendedRules = callbackrule.GetExtendedRules((uint)projectId);

            // save the new move
            int movedTo = extendedRule.Number;

            // add the new row and save to db
            extendedRule.Number = dstCallBackExtendedRules.Tables[0].Rows.Count + 1;
            // Number was set to the row count plus one, so with 3 stored rules the new row is
            // saved as rule 4, at the end.
            DataRow datarow = ExtendedRuleConverter.Convert(extendedRule);
            // Removing Id from the converted row's table stops any Id value from the request being
            // copied into the imported row.
            datarow.Table.Columns.Remove("Id");
            dstCallBackExtendedRules.Tables[0].ImportRow(datarow);

            // move the rule to the requested position
            if (movedTo > 0)
            {
                // A movedTo of 0 or less leaves the rule last. Otherwise, for example when rule 4
                // is moved to 1, the table is reordered in memory before it is saved.
                callbackrule.MoveExtendedRule(dstCallBackExtendedRules.Tables[0], extendedRule.Number, movedTo);
            }

            // The table is renamed to TableName because the update receives the dataset together
            // with this table name.
            dstCallBackExtendedRules.Tables[0].TableName = TableName;
            extendedRule.Id = callbackrule.UpdateExtendedRules((uint)projectId, CurrentIdentity.DSUserId, dstCallBackExtendedRules, dstCallBackExtendedRules.Tables[0].TableName);

            // The rules are read again with forceUpdate set, and the highest Id in that table
            // replaces the value the update returned.
            dstCallBackExtendedRules = callbackrule.GetExtendedRules((uint)projectId, forceUpdate: true);
            extendedRule.Id = (int)dstCallBackExtendedRules.Tables[0].Compute("Max(Id)", "");
            // Project settings are notified only after the save and the read-back.
            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);


            // Answers 201 with the rule in the body, carrying the Number and Id it was given.
            return Request.CreateResponse(HttpStatusCode.Created, extendedRule);
        }
    }
}
