/*
 * Registers the Reporting area route, which is skipped when the OnlyLoginEnabled setting parses as
 * true.
 */
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Reporting
{
  public class ReportingAreaRegistration : System.Web.Mvc.AreaRegistration
  {
    public override string AreaName => "Reporting";

    public override void RegisterArea(System.Web.Mvc.AreaRegistrationContext context)
    {
      var onlyLoginEnabled = WebConfigurationManager.AppSettings["OnlyLoginEnabled"];
      if (bool.TryParse(onlyLoginEnabled, out bool LoginEnabled) && LoginEnabled)
        return;

      // Routes Reporting/{controller}/{action}/{id} with Index as the default action and an
      // optional id. There is no default controller, so each URL must name one, and lookup is
      // limited to the one listed namespace.
      context.MapRoute(
          "Reporting_default",
          "Reporting/{controller}/{action}/{id}",
          new { action = "Index", id = UrlParameter.Optional },
          new[]{
                  "A4Survey.Controllers.Reporting"
          });
    }
  }
}
