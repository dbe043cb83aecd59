/*
 * Sets the shared Razor layout for MVC views by overriding the view-start page's Execute, and adds
 * a static factory method that returns a new instance of that page.
 */
namespace ASP {
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Configuration.Provider;
using System.Security.Permissions;
using System.Security;
using System.Web.DynamicData;
using System.Web.Routing;
using System.Web.ModelBinding;
using System.Web.WebPages;
using System.Web.Mvc;


public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

#line hidden
    public _Page_Views__ViewStart_cshtml() {
    }

    /// <summary>
    /// Casts the current request's application object to global_asax, so the cast throws if the
    /// running application is of another type.
    /// </summary>
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    public override void Execute() {

 
    // The "~" resolves against the application root; a view that assigns its own Layout afterwards
    // replaces this value.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

}
}
}
namespace __ASP {
    
    
[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class FastObjectFactory_app_web_1k5ee4ny {
    
    /// <summary>
    /// The private constructor blocks instances, so only the static factory method is used.
    /// </summary>
    private FastObjectFactory_app_web_1k5ee4ny() {
    }

    private static object Create_ASP__Page_Views__ViewStart_cshtml() {
        return new ASP._Page_Views__ViewStart_cshtml();
    }

    }
}
