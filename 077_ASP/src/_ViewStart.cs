/*
 * Sets the Admin area's shared layout as the default for the views this start page runs before,
 * and a private static factory method creates instances of the page with its parameterless
 * constructor.
 */
namespace ASP {
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so an application instance of any other type throws
                // InvalidCastException rather than returning null.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
             
    // The tilde path resolves from the application root, and a view can still replace this layout
    // by setting its own Layout.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    using ASP;
    
    
    internal class FastObjectFactory_app_web_2xhxi5bs {
        
        private FastObjectFactory_app_web_2xhxi5bs() {
        }
        
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
