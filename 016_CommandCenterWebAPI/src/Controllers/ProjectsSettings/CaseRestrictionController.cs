using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using Torrira.Data;
using Torrira.Data.BusinessProcess;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    /// <summary>
    /// This controller manages a case restriction of a project :
    /// Read
    /// Delete
    /// </summary>
    public class CaseRestrictionController : BaseApiController
    {
        //This is the name of the table in the project's dataset, populated by CaseRestrictionDefinition
        private const string caseRestrictionTableName = "CaseAccessRestriction";

        /// <summary>
        /// Retrieves the case restriction definition for a project, 
        /// GET /api/commandcenter/project/{projectId:int}/case/restriction/{restrictionId:int}
        /// </summary>
        /// <param name="projectId">The ID of the project to access.</param>
        /// <param name="restrictionId">The ID of the case restriction to be applied..</param>
        /// <returns>
        /// HTTP 200 OK 
        /// </returns>
        [HttpResponseContentType(typeof(CaseRestriction))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_ACCESSTO_CASE_RESTRICTION_DEFINITION")]
        public HttpResponseMessage Get(int projectId, int restrictionId)
        {
            // The definition is loaded in full and the row is picked by id from the in-memory
            // table.
            DataSet ds = new DataSet();
            new CaseRestrictionDefinition().FillRestrictionDefinition((uint)projectId, ds, caseRestrictionTableName);
            // The id is an integer, so the select expression cannot hold other text; an unknown id
            // gives a null row to the converter.
            CaseRestriction caseRestriction = CaseRestrictionsConverter.Convert(ds.Tables[caseRestrictionTableName].Select("CaseAccessRestrictionId=" + restrictionId.ToString()).FirstOrDefault());

            // The user name is filled only when the agent exists; otherwise it stays as the
            // converter left it.
            var user = Torrira.Data.Agents.GetAgent(caseRestriction.UserId);
            if (user != null)
                caseRestriction.UserName = user.UserName;

            return Request.CreateResponse(HttpStatusCode.OK, caseRestriction);
        }

        /// <summary>
        /// Delete a case role restriction.
        /// DELETE /api/commandcenter/project/{projectId:int}/case/restriction/{restrictionId:int}
        /// </summary>
        /// <param name="projectId">The ID of the project to which the items belong.</param>
        /// <param name="restrictionId">The id of the restriction to delete</param>
        /// <returns>
        /// HTTP 200 OK if the item exists mark for deletion, even if it has already been deleted (NOOP).
        /// HTTP 404 NOT FOUND if the item does not exists.
        /// </returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_ACCESSTO_CASE_RESTRICTION_DEFINITION")]
        public HttpResponseMessage Delete(int projectId, int restrictionId)
        {
            // Delete works on a full copy of the definitions so the updater receives the dataset
            // with the row state changed.
            DataSet ds = new DataSet();
            new CaseRestrictionDefinition().FillRestrictionDefinition((uint)projectId, ds, caseRestrictionTableName);
            DataRow row = ds.Tables[caseRestrictionTableName].Select(String.Format("CaseAccessRestrictionId={0}", restrictionId)).FirstOrDefault(); ;
            // An id missing from the project's definitions returns 404 before anything is written.
            if (row == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            row.BeginEdit();
            // Delete marks the row as deleted in the dataset instead of removing it, so the
            // updater can see which row to remove.
            row.Delete();
            row.EndEdit();
            // The whole dataset is handed over for the deletion to be persisted under the caller's
            // user id.
            ProjectUpdater.UpdateCaseRestrictionDefinition(CurrentIdentity.DSUserId, projectId, ds);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
