/*
 * Warning 1591 (missing XML comment on a visible member) is switched off here and restored at the
 * end. A factory class holds private static methods, each of which builds a new instance of one
 * view page class. The schedule editor page is bound to a ScheduleDefinitionModel. It writes a
 * style bundle and a script bundle into two separate sections of its output.
 */
#pragma warning disable 1591

namespace __ASP 
{
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_hxompdxl
    {
        
        /// <summary>
        /// The constructor is private and every other member is static, so no instance of the
        /// factory is ever needed.
        /// </summary>
        private FastObjectFactory_app_web_hxompdxl()
        {
        }
        
        /// <summary>
        /// Each Create method returns a fresh page instance typed as object. Nothing is cached, so
        /// two calls give two separate objects.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_TaskHistory_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_TaskHistory_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared__Layout_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared__Layout_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_EditCategory_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_EditCategory_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared__MediaUpload_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared__MediaUpload_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_Error_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_Error_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared__LoginLayout_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared__LoginLayout_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_MediaSelector_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_MediaSelector_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_UserProfile_cshtml()
        {
            return new ASP._Page_Areas_Home_Views_Shared_UserProfile_cshtml();
        }
    }
}
namespace ASP
{
    using A4Survey.Models;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Security;
    
    
    public class _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.ScheduleDefinitionModel>
    {
        
        public _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The direct cast throws InvalidCastException if the running application instance
                // is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        private void RenderStylesSection()
        {
            
WriteLiteral("\r\n    ");

// Styles.Render emits link tags for the bundle's files, either one bundled tag or one tag per file
// depending on the optimization setting.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");

        }
        
        private void RenderScriptsSection()
        {
            
WriteLiteral("\r\n    ");

// Scripts.Render emits script tags for the schedule bundle in the same bundled-or-per-file way.
Write(Scripts.Render("~/bundles/schedule"));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
