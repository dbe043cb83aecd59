using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using static DirectoryServer.DirSrvCDLL;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service updates the state to start for this module.
    /// </summary>
    public class ProjectModuleStartController : BaseApiController
    {
        /// <summary>
        /// PUT - Aktualiziert den Status des Moduls auf "Start".
        /// </summary>
        /// <param name="projectId">Die Projekt-ID.</param>
        /// <param name="moduleId">Die Modul-ID.</param>
        /// <response code="200">Der Modulstatus wurde aktualisiert.</response>
        /// <response code="404">Modul-ID oder Projekt-ID ist ungültig.</response>
        /// <response code="403">Der Benutzer hat keine Berechtigung, den Status für dieses Modul zu aktualisieren.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("moduleId", "START_STOP")]
        public HttpResponseMessage Put(int projectId, int moduleId)
        {
            CurrentIdentity.DirectoryServerClient.SetItemState((uint)moduleId, ItemState.VXD_ITEM_ACTIVE);
            ModulesHelper.UpdateProntoModuleStatus(CurrentIdentity.DirectoryServerClient, projectId, moduleId, ItemState.VXD_ITEM_ACTIVE);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
