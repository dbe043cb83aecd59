#pragma warning disable 1591

namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Authentication;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Transactions;
    using System.Web;
    using System.Web.ApplicationServices;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Management;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Util;
    using System.Web.WebPages;
    using System.Xml.XPath;
    using WebMatrix.Data;
    using WebMatrix.WebData;

    #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using ShopifySyncApp.Areas.Diagnostics;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using ShopifySyncApp.Filters;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using ShopifySyncApp.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using ShopifySyncApp.Models;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "4.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {

#line 5 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        
        
        }
    }
}
namespace System.Web.WebPages.Instrumentation {
}
#pragma warning restore 1591
