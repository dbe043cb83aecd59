/*
 * Points views in the Portal area at the shared site layout, since MVC runs this start page before
 * each view under it.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
            
              
                Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
