/*
 * Sets the default layout page for Razor views in the Home area's Views folder, as a view-start
 * page run before those views.
 */
namespace ASP {
    using System.Web;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// _Page_Areas_Home_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        /// <summary>
        /// ApplicationInstance
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Execute
        /// </summary>
        public override void Execute() {
            // The leading tilde resolves this path from the application root.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
