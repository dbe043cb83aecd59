namespace ASP {
  #line 1 "C:\inetpub\wwwroot\dcs_project\Areas\Library\Views\_ViewStart.cshtml"
  
  #line default
  #line hidden
  using System.Web;
  using System.Web.Helpers;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.WebPages;
  
  #line 2 "C:\inetpub\wwwroot\dcs_project\Areas\Library\Views\_ViewStart.cshtml"
  using System.Web.Mvc;
  
  #line default
  #line hidden
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  using System.Web.Routing;
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("WebPages.Razor", "5.8.8.0")]
  [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/_ViewStart.cshtml")]
  public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
    public _Page_Areas_Library_Views__ViewStart_cshtml() {
    }
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(Context.ApplicationInstance));
        }
    }
    public override void Execute() {
        
        #line 3 "C:\inetpub\wwwroot\dcs_project\Areas\Library\Views\_ViewStart.cshtml"
       
          Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        
        #line default
        #line hidden
    }
  }
}
namespace __ASP {
  
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.UI.HtmlControls;
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  using System.Web.Optimization;
  using System.Web.Routing;
  using System.Web.Caching;
  using System.Data.SqlClient;
  using System.Web.Profile;
  using System.Web.Mvc.Async;
  using System.Web.Helpers;
  using System.Web.WebPages;
  
  internal class FastObjectFactory_app_web_ff144vom {
      private FastObjectFactory_app_web_ff144vom() {
      }
      private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
          return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
      }
  }
}
#pragma warning restore 1591
