/*
 * Runs before the views under Areas/Panel/Views and gives them the Panel area's shared layout, so
 * they render inside it unless a view sets its own.
 */
namespace ASP {
    
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line default
        #line hidden
        
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "...\Areas\Panel\Views\_ViewStart.cshtml"
            
  
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
