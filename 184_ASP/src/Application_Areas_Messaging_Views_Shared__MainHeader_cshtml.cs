#pragma warning disable 1591

namespace ASP
{
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Xsl;

        #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
using System.Web.Mvc;


        #line default
        #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.AspNet.Identity;
    using System.Net.Mail;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using A4Survey;
    using A4Survey.StateManagement;
    using System.Web.UI.WebControls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.Razor", "6.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
  Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Xsl;
    
    internal class FastObjectFactory_app_web_qq5lb0ex
    {
        private FastObjectFactory_app_web_qq5lb0ex() {}
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
