using System.Web;
using Evsano.API.MultiMode.DTO;
using System.ComponentModel.DataAnnotations;
using Resources;
using Evsano.API.Projects;
using System.Web.Mvc;
using Evsano.API.MultiMode;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// System Modules Model
    /// </summary>
    public class SystemModulesModel
    {
        /// <summary>
        /// GET: The CATI Server Options contained in this list can be
        /// presented to the User when creating a PRONTO Inbound System
        /// Module.
        /// </summary>
        public string TelephonyServerOptions { get; set; }

        /// <summary>
        /// GET: Indicates whether or not the Authenticated User has
        /// Permissions to Create System Modules.
        /// </summary>
        public bool CanCreateSystemModules { get; set; }
    }
}
