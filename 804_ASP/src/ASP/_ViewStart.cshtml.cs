namespace ASP
{
    using System.Data.Entity;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    #line 2 "..\..\..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using PriviIleKullanici.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using PriviIleKullanici.Controllers;
    
    #line default
    #line hidden
    
    #line 1 "..\..\..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using PriviIleKullanici.Areas.Panel.Models;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    #line 1 "..\..\..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Yetki = PriviIleKullanici.Models.Entities.Yetki;
    
    #line default
    #line hidden
    
    #line 9 "..\..\..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Entities = PriviIleKullanici.Models.Entities;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    using System.Security.Cryptography;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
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
            
            #line 5 "..\..\..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        
        }
    }
}
#pragma warning restore 1591
