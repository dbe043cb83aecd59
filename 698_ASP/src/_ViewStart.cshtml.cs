/*
 * Runs ahead of the views in its folder and sets the layout page those views render inside.
 */
namespace ASP;

using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using System.Web.WebPages.Html;

public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public override void Execute() {
        
    // The tilde makes this path relative to the application root.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

                    }
}
