/*
 * Assigns the shared site layout as the default layout for views under the Portal area's Views
 * folder.
 */
using System.Web.UI;

namespace ASP
{
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Portal_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
    // Individual views may still replace this by setting Layout themselves.
    Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
