/*
 * Runs before each Razor view under the Library area's Views folder, giving those views the area's
 * shared layout.
 */
using ASP;
using System.Web.Mvc;

#pragma warning disable 1591

namespace ASP
{
    #line hidden
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the application instance is
                // not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

        }
    }
}
#pragma warning restore 1591
