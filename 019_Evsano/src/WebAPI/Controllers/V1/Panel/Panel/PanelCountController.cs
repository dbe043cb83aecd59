/*
 * Returns how many panelists a panel has. The constructor builds a panel service against the
 * caller's own client panel database. The request then checks that the panel exists, that the user
 * may view it, and only then counts.
 */
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Framework.Security;
using Evsano.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.A4Panel.Services;

namespace Evsano.WebAPI.Controllers.V1.Panel.Panel 
{
    public class PanelCountController : BaseApiController
    {
        private readonly PanelServicesFacade panelService;
        private readonly Evsano.Data.Facades.Security.ISecurityFacade securityFacade;

        public PanelCountController()
        {
            // The connection string is chosen by the caller's client id, so each controller
            // instance reads only that client's panel database.
            var connectionString = DataContext.Config.GetClientPanelDBConnectionString(CurrentIdentity.ClientId);
            var licenseFacade = DataContext.Current.License;
            securityFacade = DataContext.Current.Security;
            var taskFacade = DataContext.Current.Task;

            // The same security facade is kept in a field for the permission check in Get.
            panelService = new PanelServicesFacade(connectionString, securityFacade, licenseFacade, taskFacade, CurrentIdentity.UserId);
        }

        /// <summary>
        /// Gets the number of panel members.
        /// </summary>
        /// <param name="panelId">Panel identifier.</param>
        /// <returns>The number of panelists in the specified panel.</returns>
        [AuthorizeSecurityRole(SecurityRole.ClientUser)]
        [ResponseType(typeof(int))]
        public HttpResponseMessage Get(int panelId)
        {
            // Verify requested panel exists
            if (!panelService.Panel.PanelExists(panelId))
            {
                // A missing panel gets 404 before any permission check runs.
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "The requested panel does not exist.");
            }

            // Verify user permission to view panel
            if (!securityFacade.HasPermission(PanelPermissions.View, panelId, CurrentIdentity.UserId))
            {
                // The View permission is checked for this user on this specific panel id.
                return Request.CreateErrorResponse(HttpStatusCode.Forbidden, "The user does not have permission to view the requested panel.");
            }

            // The count is sent as the body of a 200 response.
            return Request.CreateResponse(HttpStatusCode.OK, panelService.Panelist.GetPanelistsCount(panelId));
        }
    }
}
