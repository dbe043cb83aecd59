/*
 * Gives views in the Home area a default layout: Execute assigns the shared layout path, and a
 * separate factory can create the page directly.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the running application object
                // is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The leading "~" resolves the path from the application root.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_lfunxikx class.
    ///Used to construct an object without using reflection.
    ///</summary>
    internal class FastObjectFactory_app_web_lfunxikx {
        private FastObjectFactory_app_web_lfunxikx() {
        }
        /// <summary>
        /// Each call returns a new page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
