/*
 * Acts as a Razor view-start page that gives the views it governs one shared layout.
 */
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;
        public override void Execute()
        {
            // Tilde path resolves from the application root, not this folder.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
