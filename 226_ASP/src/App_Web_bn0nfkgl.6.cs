/*
 * Sets the shared layout for the Razor views in the Library area: the start page's Execute assigns
 * a layout path before a view in that folder renders. A private static method returns new
 * instances of that start page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax, so the getter throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
            
            #line default
            #line hidden
            // The "~" makes the path relative to the application root, and a view can still
            // replace this default by setting its own Layout.
            this.Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
            
        }
    }
}
namespace __ASP {
    using ASP;

    
    internal class FastObjectFactory_app_web_bn0nfkgl {

        private FastObjectFactory_app_web_bn0nfkgl() {
        }

        /// <summary>
        /// Each call builds a new page object, and none is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new _Page_Areas_Library_Views__ViewStart_cshtml();
        }

    }
}
