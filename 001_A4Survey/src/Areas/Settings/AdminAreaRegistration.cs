/*
 * Registers the Admin area route unless the OnlyLoginEnabled app setting parses as true.
 */
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Settings
{
    public class AdminAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Admin";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // A missing or unparsable setting counts as false, so the route is registered. Only a
            // value that bool.TryParse reads as true, such as "true" or "True", suppresses it.
            if (!bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out bool loginOnly) || loginOnly==false)
            {
                // Controllers are searched only in the six listed namespaces. A bare /Admin URL
                // goes to the General controller's Clients action.
                context.MapRoute(
                    "Admin_default",
                    "Admin/{controller}/{action}/{id}",
                    new { controller = "General", action = "Clients", id = UrlParameter.Optional },
                    new[] {
                        "A4Survey.Controllers.Admin.General",
                        "A4Survey.Controllers.Admin.Distributions",
                        "A4Survey.Controllers.Admin.Diagnostics",
                        "A4Survey.Controllers.Admin.Licensing",
                        "A4Survey.Controllers.Admin.Panel",
                        "A4Survey.Controllers.Admin.Notification"
                    });
            }
        }
    }

}
