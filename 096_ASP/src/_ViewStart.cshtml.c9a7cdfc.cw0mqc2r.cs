/*
 * Sets the default layout for views in the Portal area before they render, and supplies a static
 * method that builds a new instance of that view start page.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The "~" resolves from the application root, so views this page runs before use the
            // shared layout unless they assign their own.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_cw0mqc2r {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private FastObjectFactory_app_web_cw0mqc2r() {
        }
        /// <summary>
        /// Each call returns a separate new page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
