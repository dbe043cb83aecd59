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
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0"),
    System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        #line hidden
        
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
       Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml"; 
            
            #line default
            #line hidden

        }
    }
}



namespace __ASP {
    internal class FastObjectFactory_app_web_yl00o0vb
    {
        
        private FastObjectFactory_app_web_yl00o0vb()
        {
        }

        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
