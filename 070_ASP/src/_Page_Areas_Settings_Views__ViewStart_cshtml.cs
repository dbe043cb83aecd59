/*
 * Runs ahead of the views under the Settings area's Views folder and gives them the area's shared
 * layout page.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using WebGrease;
using System.Web.WebPages;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.SessionState;

namespace ASP
{
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws if the running
        /// application is a different type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            // The ~ resolves to the application root; a view that sets Layout itself overrides
            // this, since it runs afterwards.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
