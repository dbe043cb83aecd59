/*
 * Gives views under the Messaging area a default layout, taken from the Settings area's shared
 * folder.
 */
namespace ASP {
    
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
  
    // A view in this area can still assign its own Layout, which replaces this default.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
