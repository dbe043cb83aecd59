/*
 * Runs before each view in the Library area and sets that area's shared layout page, so those
 * views render inside it.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws an InvalidCastException if the running application instance is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
        
        #line 5 "..\..\Areas\Library\Views\_ViewStart.cshtml"
        
            // The leading "~" resolves the path from the application root.
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        
        #line default
        #line hidden
        }
    }
}
