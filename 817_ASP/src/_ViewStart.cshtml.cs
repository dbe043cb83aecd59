/*
 * Sets the default layout for views in the Panel area. Before each view there runs, Execute
 * assigns the shared Panel layout path, so views that do not set their own Layout render inside
 * it.
 */
using System.Data.Linq;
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

namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// application object is of another type.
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
            
            #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    #line default
    #line hidden
            
            #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
// The "~" makes the path relative to the application root, not to this file.
Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

    
    #line default
    #line hidden
        }
    }
}
