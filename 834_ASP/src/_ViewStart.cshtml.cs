/*
 * Runs before each view in the Settings area and makes the views render inside the Settings shared
 * layout.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
/// <summary>
/// Casting Context.ApplicationInstance throws InvalidCastException if the running application
/// object is not global_asax.
/// </summary>
protected global::ASP.global_asax ApplicationInstance {
    get {
        return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
    }
}
        
        public override void Execute() {
            
   // "~" resolves from the application root.
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
