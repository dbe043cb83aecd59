#pragma warning disable 1591

namespace ASP {
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Data.SqlClient;
    using System.Data.OleDb;
    using System.Data.Odbc;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.SessionState;
    
    #line 3 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.DataLayer.Entites.Tables.Identity;
    
    #line default
    #line hidden
    using Article.Core.Security;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin.Security;
    using Article.DataLayer.Entites.Tables.Base;
    using Article.Services.ViewModels.Panel.Article;
    using Article.Services.ViewModels.Panel.ArticleComment;
    using Article.Services.ViewModels.Panel.Settings;
    using Article.Services.ViewModels.Panel.Order;
    using Article.Services.ViewModels.Panel.Plan;
    using Article.Services.ViewModels.Panel.Finance;
    
    #line 8 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.Services.ViewModels.Panel.Tickets;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.Services.ViewModels.TSite.Authentication;
    
    #line default
    #line hidden
    using Article.Services.ViewModels.Panel.Authentication;
    using Article.Core;
    using Article.Core.Permissions;
    using Article.DataLayer.Entites.Tables.Site;
    using Article.DataLayer.Entites.Tables.Finance;
    
    #line 5 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.DataLayer.Entites.Tables.Identity.Role;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.Services.ViewModels.Panel.AboutUse;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.Services.ViewModels.Panel.News;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Article.Core.Permissions.Helper;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
            
        }
    }
}
#pragma warning restore 1591
