/*
 * Sets the Library area's shared layout page, which views under this folder use unless they set
 * their own Layout.
 */
using System.Web.WebPages.Html;

namespace ASP
{
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casting throws InvalidCastException if the running application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
