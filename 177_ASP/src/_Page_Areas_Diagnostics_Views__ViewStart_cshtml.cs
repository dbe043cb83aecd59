/*
 * Sets the default layout page for views in the Diagnostics area, running before each view
 * renders.
 */
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }

        public override void Execute()
        {
            // A view that sets its own Layout overrides this default, because the view body runs
            // afterward.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
