/*
 * Assigns the shared layout as the default for views under this area's Views folder before they
 * render.
 */
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : ViewStartPage
    {
        protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }

        public override void Execute()
        {
            // The tilde path resolves from the application root, so this points outside the area.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
