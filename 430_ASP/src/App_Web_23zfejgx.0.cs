/*
 * Sets the layout that pages under the Home area's views render inside, and gives a factory method
 * that builds this view-start page.
 */
namespace ASP {
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
            // The "~" resolves from the application root, not from this file's folder.
            this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {


    internal class FastObjectFactory_app_web_23zfejgx {

        private FastObjectFactory_app_web_23zfejgx() {
        }

        /// <summary>
        /// Builds a new instance on each call; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
