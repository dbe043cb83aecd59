/*
 * Sets the default layout for views in the Messaging area by pointing them at the Settings area's
 * shared layout, and supplies a factory method that builds this page. Before a view in this folder
 * renders, the ViewStartPage's Execute runs and assigns Layout, which those views keep unless they
 * set their own.
 */
#pragma warning disable 1591

namespace ASP
{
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
    
    #line 1 "D:\Development\campus-core-portal\Areas\Messaging\Views\_ViewStart.cshtml"
    using System.Web.Providers.Entities;
    
    #line default
    #line hidden
    using StudentPortal;
    
    #line 1 "D:\Development\campus-core-portal\Areas\Messaging\Views\_ViewStart.cshtml"
    using StudentPortal.Models.Entities;
    
    #line default
    #line hidden
    using StudentPortal.Models.Entities.Entities;
    
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
#line hidden
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the cast throws if the application is
        /// of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
public override void Execute()
{
    
    #line 1 "D:\Development\campus-core-portal\Areas\Messaging\Views\_ViewStart.cshtml"
    // This path is in the Settings area, not Messaging, so Messaging views render inside that
    // layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
    
    #line default
    #line hidden
    
}
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using System.Web.UI.WebControls;
    using System.Transactions;
    using System.Data.SqlClient;
    using System.Data.Sql;
    using Oracle.ManagedDataAccess.Client;
    using System.Data.Entity;
    using System.Security.Cryptography;
    using Newtonsoft.Json.Linq;
    using System.Data.Entity.Validation;
    
    
    internal class FastObjectFactory_app_web_3kflsore
    {
        private FastObjectFactory_app_web_3kflsore() {
        }
        
        /// <summary>
        /// Each call returns a new page instance, so no state is shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
