/*
 * Makes the Panel area's views use one shared layout, and gives FastObjectFactory_app_web_ofhx2ahu
 * a static method that builds a new start page on each call.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // MVC runs this before each view under the Panel views folder; a view that sets its own Layout
    // replaces this value.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_ofhx2ahu
    {
        private FastObjectFactory_app_web_ofhx2ahu()
        {
        }
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml()
        {
            return new global::ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
