/*
 * Serves one respondent's open-ended answers for one question. Get builds a respondents view
 * manager for the project, question and matrix, then reads that respondent's responses for one
 * mention and converts them for the caller's language. Put collects edits into one
 * ResponseChangeSet bound to the project and the current user. The edits are either a precode
 * change or a single response change, plus up to ten optional side-variable changes. All of them
 * are saved together by the one Write call at the end.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Converters.OpenEnds;
using Newtonsoft.Json.Linq;
using Torrira.Business.Respondents.Views;
using PostHandlers.Mapper;
using Torrira.Data;
using Torrira.Resources.ResourcesUtil;
using Torrira.Service;
using DirectoryServer;
using static Torrira.Data.Types;
using static Torrira.Data.Types.Enums;
using System.Web;
using Newtonsoft.Json;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    /// <summary>
    /// IgnoreApi hides this controller from generated API descriptions; requests are still routed
    /// to it as usual.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndController : BaseApiController
    {
        /// <summary>
        /// Get respondent open ends
        /// </summary>
        /// <param name="projectId">The id of the project to get the respondent information.</param>
        /// <param name="questionName">The name of the variable to fetch the responses of</param>
        /// <param name="currentMatrix">The current matrix that is opened</param>
        /// <param name="respondentId">Respindent Id</param>
        /// <param name="mentionId">The Mention of the open end.</param>
        /// <response code="200">Returns respondent responses</response>
        /// <response code="400">The Bad Request error</response>
        [HttpResponseContentType(typeof(API.Definition.OpenEnd.OpenEnds))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_CODIFICATION")]
        public HttpResponseMessage Get(int projectId, string questionName, int currentMatrix, int respondentId, int mentionId = 0)
        {
            // No case filter, variable list or language is passed, so the view manager is scoped
            // only by project, question, user, time zone and the matrix in currentMatrix.
            var respondentsViewManager = OpenEndHelper.GetRespondentsViewManager(projectId, questionName, null, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, currentMatrix, null, "");
            // mentionId picks which mention of the open end to read; when the query string leaves
            // it out, the default 0 is used.
            var responses = respondentsViewManager.GetSpecificRespondentResponses(respondentId, mentionId);
            // The converter takes the view manager as well as the responses, and gets an empty
            // string where the data-table endpoint passes its variable list.
            return Request.CreateResponse(HttpStatusCode.OK, OpenEndConverter.Convert(respondentsViewManager, responses, projectId, string.Empty, CurrentIdentity.Language));
        }

        /// <summary>
        /// Updating respodnent open ends mentions through a mentionId given.
        /// </summary>
        /// <returns>Returns the appropriate code whether it was successful or not.</returns>
        /// <response code="200">The call has been successfully completed, the project open end have been updated</response>
        /// <response code="400">The call failed due to validation errors</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY_CODE")]
        public HttpResponseMessage Put(int projectId, string questionName, int currentMatrix, int respondentId, [FromBody] API.Definition.OpenEnd.OpenEnds openEnd)
        {
            // Every edit made by this request is added to this change set, which is tied to the
            // project and the acting user; nothing is stored until Write runs.
            var changeSet = new ResponseChangeSet(projectId, CurrentIdentity.DSUserId);
            // The project is loaded only to reach its questionnaire id, which both the question
            // lookup and every side-variable change below need.
            var project = DirectoryServerService.Instance.GetSystemDirectoryServer(UInt32.MaxValue).GetProject((UInt32)projectId);
            // The question is loaded for its MaxAnswers, which is handed to the precode change
            // builder.
            var dbQuestion = new DBQuestion((int)project.Questionnaire().ID, questionName);
            // A non-empty precode string takes the precode path, which can produce several mention
            // changes; otherwise one change is built for the mention in openEnd.Mention with
            // openEnd.Content.
            if (!string.IsNullOrEmpty(openEnd.EditablePreCode))
            {
                changeSet.AddRange(OpenEndHelper.CreatePreCodeChange(respondentId, questionName, currentMatrix, openEnd.EditablePreCode, dbQuestion.MaxAnswers));
                // The typed open-end text goes onto the precode change whose MentionIndex equals
                // openEnd.Mention; a null OpenEnd is stored as an empty string.
                changeSet.Find(x => x.MentionIndex == openEnd.Mention).OpenEnd = openEnd.OpenEnd ?? string.Empty;
            }
            else
                changeSet.Add(OpenEndHelper.CreateResponseChange(respondentId, questionName, currentMatrix, openEnd.Mention, openEnd.Content, openEnd.OpenEnd ?? string.Empty));

            // Variable0 to Variable9 are optional name/value pairs, and each pair with a non-empty
            // name adds one selected-question change for this respondent. Example: if only
            // Variable0Name and Variable3Name are set, two extra changes are added, giving between
            // zero and ten in all.
            if (!string.IsNullOrEmpty(openEnd.Variable0Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable0Name, openEnd.Variable0));

            if (!string.IsNullOrEmpty(openEnd.Variable1Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable1Name, openEnd.Variable1));

            if (!string.IsNullOrEmpty(openEnd.Variable2Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable2Name, openEnd.Variable2));

            if (!string.IsNullOrEmpty(openEnd.Variable3Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable3Name, openEnd.Variable3));

            if (!string.IsNullOrEmpty(openEnd.Variable4Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable4Name, openEnd.Variable4));

            if (!string.IsNullOrEmpty(openEnd.Variable5Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable5Name, openEnd.Variable5));

            if (!string.IsNullOrEmpty(openEnd.Variable6Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable6Name, openEnd.Variable6));

            if (!string.IsNullOrEmpty(openEnd.Variable7Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable7Name, openEnd.Variable7));

            if (!string.IsNullOrEmpty(openEnd.Variable8Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable8Name, openEnd.Variable8));

            if (!string.IsNullOrEmpty(openEnd.Variable9Name))
                changeSet.Add(OpenEndHelper.CreateSelectedQuestionChange(projectId, (int)project.Questionnaire().ID, respondentId, openEnd.Variable9Name, openEnd.Variable9));

            // All collected changes are written in this one call; the response then carries only
            // status 200 with no body.
            changeSet.Write();

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
