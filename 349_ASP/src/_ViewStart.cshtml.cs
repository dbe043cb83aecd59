/*
 * Sets the shared layout for views in the Home area when its view-start page runs, and holds a
 * private static method that returns a new instance of that page.
 */
using System.Web;
using System.Web.Mvc;
namespace ASP {
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #pragma warning disable 1591

        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        #pragma warning restore 1591

        public override void Execute() {
            
            #line 3 "..\..\Areas\Home\Views\_ViewStart.cshtml"
  
    // The "~" makes this path resolve from the application root.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using ASP;

    
    
    internal class FastObjectFactory_app_web_vq44lnna
    {
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml()
        {
            return new _Page_Areas_Home_Views__ViewStart_cshtml();
        }

        /// <summary>
        /// The private constructor prevents instances, so the class is used only through its static
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_vq44lnna()
        {
        }
    }
}
