/*
 * Sets the shared layout used by views in the Project area, and supplies a private static method
 * that builds this view-start page with a direct constructor call.
 */
namespace ASP {
    /// <summary>
    ///_Page_Areas_Project_Views__ViewStart_cshtml
    ///</summary>
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            // The leading "~" resolves the layout path from the application root, not from this
            // file's folder.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
            
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_kaergyi4 {
        private FastObjectFactory_app_web_kaergyi4() {
        }
        private static object @Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
