/*
 * Sets the layout path used by views that run this view-start page in the Survey area, and adds a
 * private factory that constructs a new instance of that page.
 */
namespace ASP {
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not of type global_asax.
                return (global_asax)(((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance);
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    // Views run after this page render inside this Survey shared layout unless they assign Layout
    // themselves.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Routing;
    
    
    internal class FastObjectFactory_app_web_cerrhbbc {
        private FastObjectFactory_app_web_cerrhbbc() {
        }
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
