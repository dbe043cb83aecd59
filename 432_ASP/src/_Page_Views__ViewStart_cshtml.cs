/*
 * Runs as the view-start page before views render, assigning the shared layout path in Execute.
 */
namespace ASP
{
  using System.Web;
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  using System.Web.Routing;
  using System.Web.Security;
  using System.Web.UI;

  public class _Page_Views__ViewStart_cshtml : ViewStartPage
  {
    protected global_asax ApplicationInstance
    {
      get
      {
        // The cast throws InvalidCastException if the running application instance is not
        // global_asax.
        return (global_asax) this.Context.ApplicationInstance;
      }
    }

    public _Page_Views__ViewStart_cshtml(): base()
    {
    }

    public override void Execute()
    {
      // The "~" makes the path relative to the application root.
      Layout = "~/Views/Shared/_Layout.cshtml";
    }
  }
}
