/*
 * Builds a panel services facade bound to the calling client's panel database, security, license
 * and task services and the current user id when the controller is constructed, keeping it in a
 * private field.
 */
using Evsano.API.Panel;
using Evsano.Data;
using System.Net.Http;
using System.Web.Http;
using Torrira.A4Panel.Services;

namespace Evsano.WebAPI.Controllers.V2.Panel {
    public class PanelistPasswordController : BaseApiController {
        private PanelServicesFacade panelService;

        public PanelistPasswordController() {
            var conStr = DataContext.Config.GetClientPanelDBConnectionString(CurrentIdentity.ClientId);
            this.panelService = new PanelServicesFacade(conStr, DataContext.Current.Security, DataContext.Current.License, DataContext.Current.Task, CurrentIdentity.UserId);
        }
    }
}
