/*
 * Sets the layout page that views inherit by default, as an MVC view-start page run before views
 * render.
 */
namespace ASP {
    
    
    /// <summary>
    ///_Page_Views__ViewStart_cshtml 的类层次结构
    /// </summary>
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax, so any other application type
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Views\_ViewStart.cshtml"
            // The leading "~" resolves from the application root.
            this.Layout = "~/Home/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
