/*
 * Runs before the views under this folder render, and sets the layout they use unless a view
 * assigns its own.
 */
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Async;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.WebPages;
using System.Web.SessionState;

namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;
        public override void Execute()
        {
            // App-relative path, resolved from the site root, to the shared layout page.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
