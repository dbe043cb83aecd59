/*
 * Registers the Portal area route unless the OnlyLoginEnabled app setting parses as true. With no
 * segments given, /Portal goes to the Account controller's Login action.
 */
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Settings
{
    public class PortalAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Portal";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            if (!bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out bool loginOnly) || loginOnly == false)
            {
                // Lookup is limited to the A4Survey.Controllers.Portal namespace. The defaults key
                // "Controller" is capitalized, but route values are matched case-insensitively.
                context.MapRoute(
                    "Portal_default",
                    "Portal/{controller}/{action}/{id}",
                    new { Controller = "Account", action = "Login", id = UrlParameter.Optional },
                    new[] { "A4Survey.Controllers.Portal" }
                );
            }
        }
    }

}
