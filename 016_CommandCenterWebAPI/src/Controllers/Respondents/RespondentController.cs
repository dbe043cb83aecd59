/*
 * Reads, edits and deletes a single respondent of a project through the data browser. Respondent
 * ids are sent to the data layer as ten-digit zero-padded strings; for example, 42 becomes
 * "0000000042". Get loads the respondent in the caller's time zone and language and converts it
 * together with the project questionnaire's interruption codes. Put passes each of the ten
 * variable name/value slots to BrowseHelper using one shared ChangeManager, then accepts all its
 * changes. Delete passes the padded id to RespondentUpdater with the WEB_API log source.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using BrowseDetailsEnum = Torrira.Data.BrowseDetailsEnum;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    /// <summary>
    /// The Respondent Controller.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class RespondentController : BaseApiController
    {
        /// <summary>
        /// Gets the respondent's information.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="respondentId">The ID of the respondent.</param>
        /// <returns>An HttpResponseMessage containing the respondent.</returns>
        [HttpResponseContentType(typeof(IEnumerable<Respondent>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
        public HttpResponseMessage Get(int projectId, int respondentId)
        {
            //Load
            var project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            // Only the first returned row is used. When that row is null, the response is an empty
            // Respondent with status OK rather than a 404. The project's EnableA4S flag and
            // BrowseDetailsEnum.Standard are passed through to the query.
            var r = Torrira.Data.Respondents.GetRespondent(respondentId.ToString().PadLeft(10, '0'), projectId, CurrentIdentity.TimeZone, CurrentIdentity.Language, BrowseDetailsEnum.Standard, project.EnableA4S).GetFirstRow();

            //Build
            var interruptionCodes = QuestionnaireManager.GetQuestionnaire((int)project.QuestionnaireId).GetInterruptionCodes().Rows.Cast<DataRow>().Select(row => new Variable
            {
                Name = row.Field<string>("code"),
                Alias = row.Field<string>("CODETEXT")
            }).ToList();

            //Return
            return Request.CreateResponse(HttpStatusCode.OK, r != null ? RespondentConverter.Convert( r, interruptionCodes) : new Respondent());
        }

        /// <summary>
        /// Saves the respondent's information.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="respondentId">The ID of the respondent.</param>
        /// <param name="respondent">The respondent object.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
        [AuthorizeObject("projectId", "DATA_BROWSE_MODIFY")]
        public HttpResponseMessage Put(int projectId, int respondentId, [FromBody] Respondent respondent)
        {
            //Save
            var customChange = new ChangeManager(projectId);
            // The questionnaire id is looked up from the directory server's project record, so
            // each change below is tied to both the project and its questionnaire.
            var questionnaireId = (int)CurrentIdentity.DirectoryServerClient.GetProject((uint)projectId).Questionnaire().ID;
            // Each call handles one of the Respondent model's ten fixed name/value pairs,
            // Variable0 through Variable9. All ten calls share the same ChangeManager instance.
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable0Name, respondent.Variable0, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable1Name, respondent.Variable1, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable2Name, respondent.Variable2, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable3Name, respondent.Variable3, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable4Name, respondent.Variable4, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable5Name, respondent.Variable5, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable6Name, respondent.Variable6, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable7Name, respondent.Variable7, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable8Name, respondent.Variable8, CurrentIdentity.DirectoryServerClient);
            BrowseHelper.CreateSelectedQuestionChange(customChange, projectId, questionnaireId, respondentId, CurrentIdentity.DSUserId, respondent.Variable9Name, respondent.Variable9, CurrentIdentity.DirectoryServerClient);
            // This is called once, after all ten slots have been passed to the ChangeManager, so
            // the changes are accepted only after every slot has been handled.
            customChange.AcceptAllChanges(true);

            //Return
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Marks the respondent's information as deleted.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="respondentId">The ID of the respondent.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(int projectId, int respondentId)
        {
            //Save
            RespondentUpdater.DeleteRespondent(CurrentIdentity.DSUserId, projectId, respondentId.ToString().PadLeft(10, '0'), false, ModifLogSource.WEB_API);

            //Return
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
