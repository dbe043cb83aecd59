/*
 * Runs before the MVC views it applies to and gives them the shared layout page;
 * ApplicationInstance returns the running application cast to its typed class.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the context's application object is not
                // a global_asax.
                return (global_asax)((WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
