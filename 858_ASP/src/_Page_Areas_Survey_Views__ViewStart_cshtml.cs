/*
 * Before views render, sets their default layout to the Survey area's shared layout file; views
 * may still override it.
 */
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
