/*
 * Sets the default layout for views in the Home area. Its view-start page runs before those views,
 * and its Execute method assigns Layout so each view renders inside the Home area's shared _Layout
 * page. ApplicationInstance exposes the running application object as global_asax. A separate
 * internal factory in __ASP constructs the view-start page through a private static method.
 */
namespace ASP {
    #line 1 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 5 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 6 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 10 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    /// <summary>
    /// Because this derives from ViewStartPage, MVC runs it before each view in the Home area's
    /// Views folder and its subfolders. The Layout it sets is the default for those views, and a
    /// view can override it by assigning its own Layout.
    /// </summary>
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application instance to global_asax; the cast throws
        /// InvalidCastException if the application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "C:\laragon\www\GIT\Instrumental\Quaronor_New\Instrumental\Quaronor_New\Areas\Home\Views\_ViewStart.cshtml"
            // The leading ~ resolves the path from the application root, so the layout stays the
            // same however deeply the rendering view is nested.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
            
        }
    }
}
namespace __ASP {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    /// <summary>
    /// The private constructor blocks instances, so its static member is the way it is used.
    /// </summary>
    internal class FastObjectFactory_app_web_hky015jw {
        
        private FastObjectFactory_app_web_hky015jw() {
        }
        
        /// <summary>
        /// Returns a new view-start page on every call; no instance is cached or shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
