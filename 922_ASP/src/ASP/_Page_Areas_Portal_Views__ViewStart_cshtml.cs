/*
 * Sets the default layout for views in the Portal area. The MVC view engine runs this start page
 * before the views in that folder, and Execute gives them the shared site layout unless a view
 * sets its own.
 */
namespace ASP {
    #line default
    
    #line default
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line hidden
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line default
        
        #line hidden
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        #line default
        
        #line hidden
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object to global_asax; a cast like this throws
                // InvalidCastException if the instance is of another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {

            #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
  
    // The leading ~ resolves to the application root, so Portal views use the site-wide shared
    // layout rather than one inside the area.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
