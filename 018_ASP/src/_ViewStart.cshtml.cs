/*
 * Assigns the shared layout for Reporting area views whenever this view-start page runs, before
 * each view renders, and exposes the running application typed as global_asax.
 */
using ASP;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.WebPages;
using System.Web.WebPages.Html;
using System.Web.WebPages.Scope;
using System.Web.UI;

#pragma warning disable 1591

namespace ASP
{
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the context's application instance is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The "~" makes this path relative to the application root.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
