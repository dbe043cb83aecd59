using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Library
{
    public class LibraryAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Library";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Mapped unless OnlyLoginEnabled parses as true, as the other areas do.
            bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out bool onlyLoginEnabled);
            if (!onlyLoginEnabled)
            {
                context.MapRoute(
                "Library_default",
                "Library/{controller}/{action}/{id}",
                new { controller = "SurveyTemplates", action = "Index", id = UrlParameter.Optional },
                    new[] { "A4Survey.Controllers.Library" }
                );
            }
        }
    }
}
