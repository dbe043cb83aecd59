/*
 * Registers the SystemNotification area route unless the OnlyLoginEnabled app setting parses as
 * true.
 */
using System;
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Controllers.SystemNotification
{
    public class SystemNotificationAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "SystemNotification";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {

            // A missing or unparsable setting counts as false, so the route is registered; for
            // example, "True" skips it, while "yes" fails to parse and keeps it.
            if (!(Boolean.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out bool onlyLogin) && onlyLogin))
            {
                context.MapRoute(
                    "SystemNotification_default",
                    "SystemNotification/{controller}/{action}/{id}",
                    new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                    new[] { "A4Survey.Controllers.SystemNotification" }
                );
            }
        }
    }
}
