/*
 * Sets the shared layout page as the default layout for the views this view-start page runs
 * before.
 */
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance => (global_asax)this.Context.ApplicationInstance;
        public override void Execute()
        {
            // A view can still replace this default by setting its own Layout.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
