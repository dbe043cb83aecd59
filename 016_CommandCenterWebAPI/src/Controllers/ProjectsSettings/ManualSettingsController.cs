/*
 * Reads and writes the originating caller ID alias used by a project's manual dialing mode. Both
 * actions build a ProjectContainer for the project. Get needs READ rights on the project and
 * returns the alias from the autodial settings. Put needs MODIFY rights, sets the alias and saves
 * the manual project mode settings.
 */
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using CommandCenter.API.Definition.Settings;
using Evsano.Framework.Security;
using DirectoryServer.ProjectManagement;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class ManualSettingsController : BaseApiController
    {
        [HttpResponseContentType(typeof(ProntoSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ")]
        public HttpResponseMessage Get(int projectId)
        {
            var container = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            var autoDialSetting = container.ManualProjects.Settings.Autodial;

            var result = new ManualSettings
            {
                OriginatingCallerIdAlias = autoDialSetting.UseOriginatingCallerIdAlias,
               
            };

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, [FromBody] ManualSettings settings)
        {
            var container = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            // A null alias in the body is stored as an empty string, so Put clears the alias
            // instead of keeping the old one.
            container.ManualProjects.Settings.Autodial.UseOriginatingCallerIdAlias = settings.OriginatingCallerIdAlias ?? string.Empty;
            container.ManualProjects.SaveProjectModeSettings();

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
