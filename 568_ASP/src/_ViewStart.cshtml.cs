/*
 * Runs before the views in the Reporting area's Views folder and gives them a shared layout page,
 * so those views render inside that layout unless one sets its own. The class also exposes the
 * current application object typed as global_asax.
 */
namespace ASP {
    using System.ComponentModel.DataAnnotations;
    using System.Data.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Security.Policy;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using System.Web.Mvc;

    
    #line default
    
    #line hidden
    
    #line 2 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using System.Web;

    
    #line default
    
    #line hidden
    
    #line 3 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;

    
    #line default
    
    #line hidden
    
    #line 4 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;

    
    #line default
    
    #line hidden
    using System.Web.Routing;
    using System.Web.WebPages;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {


    /// <summary>
    /// Casts the request's application object to global_asax; a direct cast like this throws
    /// InvalidCastException if that object is of another type.
    /// </summary>
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

#line hidden

public override void Execute() {
        
        #line 2 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The tilde makes the path app-relative, so it resolves from the application root under any
    // virtual directory.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden
    }
}

    
}
