/*
 * Holds a factory method that builds the Project area start page through its parameterless
 * constructor and returns it typed as object. The factory needs no setup or shared state, and each
 * call yields a separate page instance.
 */
namespace __ASP {
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.Web.SessionState;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;

    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden

    #line 4 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden

    #line 5 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden

    #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden

    using System.Web;
    
        /// <summary>
        /// FastObjectFactory for ASP._Page_Areas_Project_Views__ViewStart_cshtml
        /// </summary>
        internal class FastObjectFactory_app_web_cgqyta12 {
            /// <summary>
            /// The private constructor keeps the class from being instantiated, since it only holds
            /// a static method.
            /// </summary>
            private FastObjectFactory_app_web_cgqyta12() {}
            /// <summary>
            /// Create an instance of ASP._Page_Areas_Project_Views__ViewStart_cshtml
            /// </summary>
            private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
                // The page is returned as object, so a caller must cast it back to use its
                // members.
                return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
            }
        }
}
