/*
 * Gives views a shared default layout page by setting Layout when the start page executes, with a
 * private factory method that builds a new instance of that start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;

    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }


        public override void Execute() {
            
    // Application-relative path; views can override it by setting Layout themselves.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

        }
    }
}

namespace __ASP {
    internal class FastObjectFactory_app_web_nipcvber {
        private FastObjectFactory_app_web_nipcvber() { }
        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
