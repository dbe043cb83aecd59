#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax, which throws InvalidCastException
        /// if it is of another type.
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
            
            #line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
 
    // The ~ path starts at the application root.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

    
    #line default
    #line hidden
        }
    }
}

#pragma warning restore 1591
