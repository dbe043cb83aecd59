/*
 * Sets the default layout for views under the Messaging area by running before them and assigning
 * a layout from the Settings area.
 */
namespace ASP {
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;


public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

#line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// An explicit cast, so it throws InvalidCastException if the running application object is
        /// not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {






            
            #line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
// The path lies in the Settings area, not Messaging, so these views share that layout.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
