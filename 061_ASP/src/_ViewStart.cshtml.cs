/*
 * Sets the default layout for views in the Library area. The MVC view engine runs this view start
 * page before each view under that folder, and its Execute assigns the shared layout path, so
 * those views render inside that layout unless they set their own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Routing;
    
    #line 3 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Library.Common;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Library.Controllers;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    #line 1 "..\..\_ViewStart.cshtml"
    using System.Web.Mvc
    
    #line default
    #line hidden
    ;
    
    #line 2 "..\..\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax
    
    #line default
    #line hidden
    ;
    
    #line 3 "..\..\_ViewStart.cshtml"
    using System.Web.Mvc.Html
    
    #line default
    #line hidden
    ;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if it is any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
 
    // The tilde resolves from the application root, so this names the layout in the area's Shared
    // folder.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
