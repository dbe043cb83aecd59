/*
 * Sets the shared layout as the default layout; as an MVC view-start page, its Execute runs before
 * the views it applies to.
 */
#pragma warning disable 1591

namespace ASP
{
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
  
    Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
