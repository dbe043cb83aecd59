using System.Web.Mvc;

namespace A4Survey.Areas.Home
{
    /// <summary>
    /// Registers the Home area. RouteConfig moves these routes to the end of the table and drops
    /// their leading "Home/" segment, so "Home/{controller}/{action}" is served as
    /// "{controller}/{action}". It stays mapped in login-only mode, which keeps the login pages.
    /// </summary>
    public class HomeAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Home";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "Home_default",
                "Home/{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { "A4Survey.Controllers.Home", "TelvoTia.Controllers.Home" }
            );
        }
    }
}
