/*
 * Maps the Settings area route unless the OnlyLoginEnabled app setting reads as true. With no
 * segments given, the route defaults to the Users controller's Index action.
 */
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Settings
{
    public class SettingsAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Settings";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // An absent or unparsable setting counts as false, so the route is registered. Only a
            // value that bool.TryParse reads as true removes it.
            if (!bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out bool loginOnly) || loginOnly == false)
            {
                // Controllers resolve only within the nine listed namespaces. A controller outside
                // them cannot be reached through this route, even if its name matches the URL
                // segment.
                context.MapRoute(
                    "Settings_default",
                    "Settings/{controller}/{action}/{id}",
                    new
                    {
                        Controller = "Users",
                        action = "Index",
                        id = UrlParameter.Optional
                    },
                    new[]
                    {
                        "A4Survey.Controllers.Settings.Users",
                        "A4Survey.Controllers.Settings.Reporting",
                        "A4Survey.Controllers.Settings.Surveys",
                        "A4Survey.Controllers.Settings.MultiMode",
                        "A4Survey.Controllers.Settings.Licenses",
                        "A4Survey.Controllers.Settings.Distributions",
                        "A4Survey.Controllers.Settings.Diagnostics",
                        "A4Survey.Controllers.Settings.MultiModeSystem",
                        "A4Survey.Controllers.Settings.Integrations"
                    });
            }
        }
    }

}
