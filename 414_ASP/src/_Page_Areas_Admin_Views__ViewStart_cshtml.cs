/*
 * Sets the shared layout that MVC applies to views under the Admin area, since this start page
 * runs before each of them renders.
 */
namespace ASP {
    
    
    /// <summary>
    /// _Page_Areas_Admin_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the running application is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // Views can still override this by setting their own Layout.
            this.Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
