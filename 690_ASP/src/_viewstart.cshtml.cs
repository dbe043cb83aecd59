/*
 * Sets the shared layout for views under the Survey area's Views folder and provides a factory
 * method that builds this page; the page object exposes the running application as its global_asax
 * type.
 */
namespace ASP {
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Dependencies;
    using System.Web.Http.Services;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;


    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the request's application instance is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
            // Views rendered after this page use this layout unless they assign their own Layout.
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
            #line default
            #line hidden

        }
    }
}
namespace __ASP {
    using ASP;
    
    
    #line hidden
    internal class FastObjectFactory_app_web_piluljok {
        private FastObjectFactory_app_web_piluljok() {}
        /// <summary>
        /// Returns a new page on each call; the private constructor keeps the class itself from
        /// being instantiated.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
