/*
 * Registers the MVC area named Diagnostics and maps one default route for its controllers. The
 * route is skipped when the OnlyLoginEnabled app setting parses as true.
 */
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Diagnostics
{
    public class DiagnosticsAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Diagnostics";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            bool onlyLoginEnabled;
            // TryParse returns false for a missing or unparsable setting, so the route is still
            // mapped then. Only a value that parses as true suppresses it.
            var hasValue = bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out onlyLoginEnabled);
            if (!hasValue || !onlyLoginEnabled)
            {
                context.MapRoute(
                "Diagnostics_default",
                "Diagnostics/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional },
                new[] { "A4Survey.Controllers.Diagnostics" }
                );
            }
        }
    }
}
