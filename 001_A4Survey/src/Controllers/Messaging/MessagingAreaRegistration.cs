/*
 * Registers the Messaging area route Messaging/{controller}/{action}/{id}, defaulting to
 * Home/Index and limited to the A4Survey.Controllers.Messaging namespace.
 */
using System.Web.Mvc;
using System.Web.Configuration;

namespace A4Survey.Controllers.Messaging
{
  public class MessagingAreaRegistration : AreaRegistration
  {
    public override string AreaName
    {
      get { return "Messaging"; }
    }

    public override void RegisterArea(AreaRegistrationContext context)
    {
      bool isOnlyLoginEnabled;
      // The route is skipped only when OnlyLoginEnabled parses as true; missing or unparsable
      // values count as false.
      if (!bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out isOnlyLoginEnabled) || !isOnlyLoginEnabled)
      {
        context.MapRoute(
            "Messaging_default",
            "Messaging/{controller}/{action}/{id}",
            new { controller = "Home", action = "Index", id = UrlParameter.Optional },
            namespaces: new[] { "A4Survey.Controllers.Messaging" }
        );
      }
    }
  }
}
