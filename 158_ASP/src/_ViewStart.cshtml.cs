/*
 * Sets the shared layout used by views in the Reporting area's Views folder, running before each
 * such view renders.
 */
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.UI;
using System.Web.WebPages;

#pragma warning disable 1591

namespace ASP
{
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the current application object is not a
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
            // The "~" resolves from the application root, and a view can still set its own Layout.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
