/*
 * Registers the Panel MVC area, mapping Panel/{controller}/{action}/{id} to controllers in the
 * A4Survey.Controllers.Panel namespace unless the OnlyLoginEnabled app setting is true.
 */
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Panel
{
    public class PanelAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Panel";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // A missing or unparsable setting leaves onlyLoginEnabled false, so the route is
            // registered by default.
            bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out bool onlyLoginEnabled);
            if (!onlyLoginEnabled)
            {
                context.MapRoute(
                "Panel_default",
                "Panel/{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                    new[] { "A4Survey.Controllers.Panel" }
                );
            }
        }
    }
}
