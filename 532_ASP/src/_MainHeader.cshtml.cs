namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Entities;
    using A4Survey.Helpers;
    using A4Survey.SecureMail;
    using MemberShipData;
    using A3MVC;
    using A4Survey.RecentViews;
    using A4Survey.StateManagement;
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Entities.UserProfiles;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Contants;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.MailSettings;
    
    #line default
    #line hidden
    
    using A4Survey.Authorization.Models;
    
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Extensions;
    using A4Survey.Properties;
    using A4Survey.SecureMail.Models;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        #line hidden
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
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
            
            #line 4 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
            Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
WriteLiteral("\r\n");
        }
    }
}
