/*
 * Sets the shared layout that MVC views under this start page render inside, by overriding Execute
 * on a ViewStartPage so the Layout is assigned before the view's own code runs.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages.Html;
    
    #line 2 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Home\Views\_ViewStart.cshtml"
  
    // Views inherit this layout unless they assign their own Layout; "~" resolves from the
    // application root.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
