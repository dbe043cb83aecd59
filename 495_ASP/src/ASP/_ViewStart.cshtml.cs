/*
 * Sets the shared layout for MVC views; the runtime runs Execute before each view, and the
 * assigned path becomes its default layout.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Views\_ViewStart.cshtml"
            this.Layout = "~/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
