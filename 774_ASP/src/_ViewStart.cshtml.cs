/*
 * Runs before each Admin-area view renders and sets that view's layout to the shared admin layout.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Resources;
namespace ASP
{
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application instance to global_asax, so the getter throws
        /// InvalidCastException if that instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
  
    // The "~" prefix resolves from the application root, so the path does not depend on where the
    // view lives.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
