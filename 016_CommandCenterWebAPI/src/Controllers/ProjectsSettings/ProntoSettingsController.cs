using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using System.Net;
using System.Net.Http;
using CommandCenter.API.Definition.Settings;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    /// <summary>
    /// This controller manages retrieval and update of Pronto settings for a project
    /// </summary>
    public class ProntoSettingsController : BaseApiController
    {
        /// <summary>
        /// Get the pronto settings object
        /// </summary>
        /// <param name="projectId">The ID of the project to access</param>
        /// <returns>HTTP 404 NOT_FOUND if the project was not found; otherwise, HTTP 200 OK with the pronto settings in the body of the response.</returns>
        [HttpResponseContentType(typeof(ProntoSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ")]
        public HttpResponseMessage Get(int projectId)
        {
            // Unlike the mode controllers, no existence check is made before the auto-dial
            // settings are read.
            ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            ProntoAutoDialSetting autodialSettings = project.ProntoProjects.Settings.Autodial;
            ProntoSettings prontoSettings = new ProntoSettings
            {
                OriginatingCallerIdAlias = autodialSettings.UseOriginatingCallerIdAlias,
                NoDropOnPriority9 = project.ProntoProjects.Settings.Common.NoDropOnPriority9,
                ReadAhead = autodialSettings.ReadAhead,
                Threshold = autodialSettings.Threshold
            };

            return Request.CreateResponse(HttpStatusCode.OK, prontoSettings);
        }

        /// <summary>
        /// Save the Pronto settings
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="settings"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, [System.Web.Http.FromBody] ProntoSettings settings)
        {
            // Settings are changed on the loaded container and persisted by the case server save
            // below.
            ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            ProntoAutoDialSetting autodialSettings = project.ProntoProjects.Settings.Autodial;
            // A null caller id alias is stored as an empty string.
            autodialSettings.UseOriginatingCallerIdAlias = settings.OriginatingCallerIdAlias ?? string.Empty;
            project.ProntoProjects.Settings.Common.NoDropOnPriority9 = settings.NoDropOnPriority9;
            autodialSettings.ReadAhead = settings.ReadAhead;
            autodialSettings.Threshold = settings.Threshold;

            project.ProntoProjects.SaveCaseServerSettings();

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
