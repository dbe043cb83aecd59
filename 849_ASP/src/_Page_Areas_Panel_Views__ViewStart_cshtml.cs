/*
 * Runs ahead of the Razor views under the Panel area's Views folder and gives them the Panel's
 * shared layout page.
 */
namespace ASP {
    #line 9 "..\..\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 7 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using VitrineNotebook.Helpers;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using VitrineNotebook.Models;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using VitrineNotebook.Models.Entity;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
   // The "~" path is resolved from the application root. A view that sets its own Layout
   // afterwards replaces this value.
   Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml"; 

#line default
#line hidden
        }
    }
}
