/*
 * Sets the shared site layout as the default for views in the Portal area: Execute runs before
 * each view there renders, and the page also exposes the request's application object typed as
 * global_asax.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
protected global_asax ApplicationInstance {
    get {
        // The cast throws InvalidCastException if the running application object is not a
        // global_asax.
        return ((global_asax)(Context.ApplicationInstance));
    }
}

#line default
#line hidden
        
        public override void Execute() {
            
            #line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
  
    // A view that assigns its own Layout overrides this, because its assignment runs afterward.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
