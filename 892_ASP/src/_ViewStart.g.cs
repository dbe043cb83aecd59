namespace ASP
{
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
    
    #line 1 "d:\AS\CalvoZa\Areas\Admin\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    

    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    using System.Web.Mvc;
    
    class FastObjectFactory_app_web_w1ogutdz
    {
        private FastObjectFactory_app_web_w1ogutdz()
        {
        }
        
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
