namespace ASP {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "c:\inetpub\wwwroot\MiveDorINTRA\Areas\SystemNotification\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "c:\inetpub\wwwroot\MiveDorINTRA\Areas\SystemNotification\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 3 "c:\inetpub\wwwroot\MiveDorINTRA\Areas\SystemNotification\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "6.1.2.44926")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 4 "c:\inetpub\wwwroot\MiveDorINTRA\Areas\SystemNotification\Views\_ViewStart.cshtml"
             
                Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
        /// <summary>
        ///Helper class that creates instances of types faster than <see cref="M:System.Activator.CreateInstance(System.Type)"/>.
        ///</summary>
        internal class FastObjectFactory_app_web_0qlezldq {

            private FastObjectFactory_app_web_0qlezldq() {
            }

            private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
                return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
            }
        }
}
