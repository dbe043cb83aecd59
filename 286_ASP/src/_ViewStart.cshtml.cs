/*
 * Gives views under the Portal area the site-wide layout: MVC runs this view-start page before
 * those views, and Execute sets their layout path.
 */
namespace ASP {
    
    
    /// <summary>
    ///_Page_Areas_Portal_Views__ViewStart_cshtml
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "16.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Portal/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// Casts the current application object to global_asax, so the cast throws if the
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // The path points outside the Areas folder, so Portal views use the root site layout.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
