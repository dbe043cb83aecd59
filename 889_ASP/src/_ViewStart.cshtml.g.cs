namespace ASP {
    using System;
    using System.Web;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
              
                Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
            
        }
    }
}
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    internal class FastObjectFactory_app_web_ja0n5aw5
    {
        private FastObjectFactory_app_web_ja0n5aw5()
        {
        }
        
        /// <summary>
        /// Creates an instance of the ASP._Page_Areas_Survey_Views__ViewStart_cshtml class.
        /// </summary>
        /// <remarks>
        /// This function is faster than System.Activator.CreateInstance(Type) because it is
        /// specific to this type, which means it does not have to handle generic cases or value
        /// types.
        /// </remarks>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
