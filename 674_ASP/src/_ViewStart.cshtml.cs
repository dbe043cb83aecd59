/*
 * Sets the default layout for every view in the Panel area. Before each view there renders,
 * Execute assigns the shared Panel layout path, so the view renders inside that layout unless it
 * sets its own.
 */
using ASP;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.UI;
using System.Web.WebPages;

#line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"

using System.Web.Security;

#line default
#line hidden

namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// Casts the running application object to global_asax. The cast throws if the application
        /// is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {

            
            #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
   Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml"; 

            
            #line default
            #line hidden

        }
    }
}
