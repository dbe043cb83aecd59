/*
 * Sets the layout for Razor views in the Panel area. MVC runs this start page before each such
 * view, so those views render inside the Panel shared layout unless a view assigns its own.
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
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.Owin;
    using Microsoft.Owin.Security;
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
public _Page_Areas_Panel_Views__ViewStart_cshtml() {
}
/// <summary>
/// Casts the request's application object to global_asax; any other type throws
/// InvalidCastException.
/// </summary>
protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
public override void Execute() {
            // The leading "~" resolves the path from the application root.
            this.Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
