/*
 * Reads a respondent's responses as a paged, sortable, searchable table, and lets a client create
 * or update one answer. Get and Post both go through GetRespondentResponses. That method first
 * caps the page size from configuration, then either builds a BrowseRespondentResponseView with
 * mentions merged or queries the project database directly for raw response rows. Put checks the
 * body and whether the respondent can be edited, then hands off to
 * ResponseHelper.InsertOrUpdateAnswer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Responses;
using CommandCenter.WebAPI.Converters.Responses;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;
using Evsano.Framework.Security;
using Torrira.Data;
using Torrira.Business.Respondents.BrowseView;
using Torrira.Business.Respondents.RespondentAssignments;
using Torrira.Business.Models;
using Torrira.Configuration;

namespace CommandCenter.WebAPI.Controllers.Responses
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ResponsesController : BaseApiController
    {
        /// <summary>
        /// Shared reader behind Get and Post. The questions list and the personal-data filter are
        /// applied only in the merged-mentions branch. Both branches finish in
        /// DataTableHelper.GetDataTableResult with the same paging, sort and search arguments.
        /// </summary>
        DataTableResult<Response> GetRespondentResponses(int projectId, string respondentId, string questions, bool mergeMentions, int? offset, int? limit, string sort, string search)
        {
            var questionnaire = QuestionnaireManager.GetQuestionnaireForProject(projectId);

            #region Enforce http maxlimit from configuration
            int configLimit;
            // When the context defines a maximum, the requested limit is clamped to it. For
            // example, a request for 500 with a maximum of 200 gives a limit of 200, and an absent
            // limit also becomes 200. Without the setting, the limit passes through unchanged.
            if (ConfigManager.ApplicationConfig.TryGetContextInt("WebAPI_RespondentResponses_MaxLimit", CurrentIdentity.Context, out configLimit))
            {
                limit = limit.HasValue ? Math.Min(limit.Value, configLimit) : configLimit;
            }
            #endregion

            if (mergeMentions)
            {
                var questionsAsObject = new ArrayList();
                // Questions arrive as comma-separated aliases, e.g. "Q1,Q2" yields two DBQuestion
                // objects; an empty string, which Get passes, leaves the list empty.
                if (!string.IsNullOrEmpty(questions))
                {
                    foreach (var item in questions.Split(','))
                    {
                        questionsAsObject.Add(new DBQuestion(questionnaire.ID, item));
                    }
                }
                var results = new BrowseRespondentResponseView(
                    projectId,
                    respondentId,
                    questionnaire,
                    CurrentIdentity.TimeZone,
                    questionsAsObject);

                var items = ResponseConverter.Convert(results.GetResponses()).AsEnumerable();
                // For users without PII read permission, every response whose question is among
                // the project's private variables for that user is removed.
                if (!SecurityHelper.CanReadPII(CurrentIdentity))
                {
                    var privateQuestions = ProjectHelper.GetPrivateVariablesFromProject(projectId, CurrentIdentity.DSUserId).ToList();
                    items = items.Where(r => !privateQuestions.Contains(r.Question));
                }
                return DataTableHelper.GetDataTableResult(items, CurrentIdentity.Language, offset, limit, sort, search, null, true);
            }
            else
            {
                // The search text becomes a LIKE filter on the question alias, with single quotes
                // doubled inside the literal; an empty search adds nothing.
                var additionalFilter = string.IsNullOrEmpty(search) ? string.Empty : string.Format(" AND (RpsQuestion like '%{0}%') ", search.Replace("'", "''"));
                // Selects only RpsType 0 rows for this respondent and questionnaire, ordered by
                // each question's position in the questionnaire.
                var query = string.Format(@"SELECT RpsRespondent,RpsQuestion,RpsMatrix,RpsMention,RpsContent, RpsOpened,Question.Position as Position 
                        FROM Response join Question on Question.Alias = Response.Rpsquestion
                        WHERE RpsRespondent = '{0}' AND RpsType = 0 AND Question.Questionnaire = {1} {2}
                        ORDER BY Question.Position", respondentId?.Replace("'", "''"), questionnaire.ID, additionalFilter);

                // Only the first table of the returned DataSet is used.
                var table = BaseBusinessClass.CreateProjectDbClient(projectId, false, true).ExecuteQuery(query).Tables[0];

                return DataTableHelper.GetDataTableResult(ResponseConverter.Convert(table, projectId), CurrentIdentity.Language, offset, limit, sort, search, null, true);
            }
        }

        /// <summary>
        /// Return response for specified respondent in project
        /// </summary>        
        [HttpResponseContentType(typeof(IEnumerable<Response>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, string respondentId, bool mergeMentions = false, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            return Request.CreateResponse(GetRespondentResponses(projectId, respondentId, string.Empty, mergeMentions, offset, limit, sort, search));
        }

        /// <summary>
        /// Return resposne filtered by list of variable aliases
        /// </summary>        
        [HttpResponseContentType(typeof(IEnumerable<Response>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(int projectId, string respondentId, [FromBody] string questions, bool mergeMentions = false, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            return Request.CreateResponse(GetRespondentResponses(projectId, respondentId, questions, mergeMentions, offset, limit, sort, search));
        }

        /// <summary>
        /// Create response answer supplied
        /// </summary>        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, string respondentId, [FromBody] Response response)
        {
            // A missing body is rejected before any respondent lookup.
            if (response == null) { return Request.CreateResponse(HttpStatusCode.BadRequest, "Invalid Content"); }
            var respondentHelper = new RespondentHelper(CurrentIdentity, projectId, respondentId);
            if (!respondentHelper.IsRespondentEditable)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Unauthorized Modification");
            }
            // respondentId is already a string, so ToString passes the same value on.
            return ResponseHelper.InsertOrUpdateAnswer(Request, CurrentIdentity, projectId, respondentId.ToString(), response);
        }
    }
}
