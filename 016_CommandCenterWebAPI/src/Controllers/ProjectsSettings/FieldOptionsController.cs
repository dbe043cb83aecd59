using System.Net;
using System.Net.Http;
using System.Web.Http;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Data;
using CommandCenter.WebAPI.Helpers;
using Torrira.Data;
using Torrira.Business;
namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class FieldOptionsController : BaseApiController
    {
        private const string tableName = "FieldOptions";

        /// <summary>
        /// Gets the Field options project settings
        /// </summary>
        /// <param name="projectId">The id of project</param>
        /// <returns>Returns the Field options project settings of the given project</returns>
        /// <response code="200">The call has been successfully completed, return the project field options project settings</response>
        /// <response code="400">The call failed due to validation errors</response>
        [HttpResponseContentType(typeof(FieldOptions))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            var settings = ProjectHelper.GetProjectOptions(projectId, CurrentIdentity.DSUserId);
            return Request.CreateResponse(HttpStatusCode.OK, settings);
        }

        /// <summary>
        /// Updates the Field options project settings
        /// </summary>
        /// <param name="projectId">The id of project to update the Field options settings</param>
        /// <returns>Returns the OK code in case of success</returns>
        /// <response code="200">The call has been successfully completed, the Field options project settings have been updated</response>
        /// <response code="400">The call failed due to validation errors</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, [FromBody]FieldOptions settings)
        {
            var fieldOption = new FieldOption();
            var dataSet = new DataSet();
            fieldOption.Fill((uint)projectId, CurrentIdentity.DSUserId, dataSet, tableName);
            dataSet.Tables[tableName].Select("INSSECTION='TRACKHISTORICRESPONSE' OR INSSECTION='TRACKRESPONSE'").Delete();

            dataSet.Merge(InstallationConverter.Convert(settings, tableName), false, MissingSchemaAction.Ignore);
            fieldOption.Update((uint)projectId, CurrentIdentity.DSUserId, dataSet, tableName);

            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
