/*
 * Assigns the shared Reporting layout whenever this view-start page executes, so views it applies
 * to render inside that layout.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;


namespace ASP
{
  public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
  {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application instance is not a global_asax.
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
                                                        // The "~" path resolves from the application root.
                                                        this.Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        }
    }
}
