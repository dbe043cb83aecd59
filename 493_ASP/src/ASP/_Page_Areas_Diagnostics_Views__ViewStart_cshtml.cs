/*
 * Sets the Diagnostics area's shared layout, which MVC applies to views in this folder before they
 * render.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
public override void Execute()
{
Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
}
    }
}
