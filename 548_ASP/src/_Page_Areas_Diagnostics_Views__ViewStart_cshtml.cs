/*
 * Assigns the Diagnostics area's shared layout to views rendered under this folder, and exposes
 * the running application typed as global_asax.
 */
using System.Web;
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected new global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
