/*
 * Registers the Survey MVC area with a single route, which is skipped when OnlyLoginEnabled parses
 * as true. The route takes controller, action and surveyId segments. It limits controller lookup
 * to the listed namespaces.
 */
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Survey
{
    public class SurveyAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Survey";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            bool onlyLoginEnabled;
            // A missing or non-boolean setting leaves hasValue false, so the route is still
            // mapped. Only a value that parses as true disables the area.
            var hasValue = bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out onlyLoginEnabled);
            if (!hasValue || !onlyLoginEnabled)
            {
                // surveyId has no default, so a URL matches only when all segments are present, as
                // in Survey/Questionnaire/Index/12. A controller must sit in one of the listed
                // namespaces to be reached through this route.
                context.MapRoute(
                "Survey_edit",
                "Survey/{controller}/{action}/{surveyId}",
                new { controller = "Questionnaire", action = "Index", id = UrlParameter.Optional },
                new[] { "A4Survey.Controllers.Survey.Home",
                            "A4Survey.Controllers.Survey.Shared",
                            "A4Survey.Controllers.Survey.Edit",
                            "A4Survey.Controllers.Survey.ChangeLog",
                            "A4Survey.Controllers.Survey.Distribute",
                            "A4Survey.Controllers.Survey.Analyze",
                            "A4Survey.Controllers.Survey.State",
                            "A4Survey.Controllers.Survey.Settings",
                            "A4Survey.Controllers.Survey.Translate",
                            "A4Survey.Controllers.Survey.ImportExport",
                            "A4Survey.Controllers.Survey.Simulation",
                            "A4Survey.Controllers.Survey.Quotas",
                            "A4Survey.Controllers.Survey.Offline",
                            "A4Survey.Controllers.Survey.AdvancedAnalytics",
                            "A4Survey.Controllers.Survey.NpsAnalytics",
                            "A4Survey.Controllers.Survey.TextHighlighter",
                            "A4Survey.Controllers.Survey.ImageHeatMap"
                         }
                );
            }
        }
    }
}
