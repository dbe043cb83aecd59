#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Data.Common;
    using System.Data.Linq;
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using VideoPlatform_Final.Models;
    
    #line default
    #line hidden
    using WebApplication1;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml"; 
        }
    }
}
#pragma warning restore 1591
