/*
 * Defines an MVC view-start page whose Execute does nothing, so no layout or other shared setup
 * runs before views.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.WebPages;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;

namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// The cast throws InvalidCastException if the current application instance is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance => (global_asax)this.Context.ApplicationInstance;

        public override void Execute()
        {
        }
    }
}
