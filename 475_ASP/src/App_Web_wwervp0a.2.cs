/*
 * Gives every Razor view under the Survey area's Views folder the Survey shared layout. A static
 * factory method builds that start page and returns it as an object.
 */
#pragma warning disable 1591

namespace ASP {
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.Routing;

using WebMatrix.Data;
using WebMatrix.WebData;

    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
public _Page_Areas_Survey_Views__ViewStart_cshtml()
{
}
/// <summary>
/// The cast throws InvalidCastException if the running application object is not global_asax.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(Context.ApplicationInstance));
    }
}
public override void Execute() {
// MVC runs this start page before the views it covers, so they get this layout unless a view
// assigns its own.
Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

}
    }
}
namespace __ASP {
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    
    internal class FastObjectFactory_app_web_wwervp0a {
        /// <summary>
        /// The private constructor blocks instances, leaving only the static factory.
        /// </summary>
        private FastObjectFactory_app_web_wwervp0a() {
        }
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            object theObject = new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
            return theObject;
        }
    }
}
#pragma warning restore 1591
