/*
 * Sets the shared layout that MVC views use by default, and gives a static method that builds this
 * view-start page with a direct constructor call.
 */
namespace ASP {
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 3 "..\..\Views\_ViewStart.cshtml"
  
    // Views rendered under this start page use this layout unless they set Layout themselves.
    Layout = "~/Views/Shared/_Layout.cshtml";


            
            #line default
            #line hidden
        }
    }
}

namespace __ASP {
    /// <summary>
    ///Class for creating objects without reflection
    ///</summary>
    internal class FastObjectFactory_app_web_yymzxrte {
        private FastObjectFactory_app_web_yymzxrte() {
        }

        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
