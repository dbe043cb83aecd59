/*
 * Assigns the Reporting area's shared layout as the default for its views; the MVC view engine
 * runs Execute before rendering each view in that area.
 */
namespace ASP
{
    #line 1 "/Areas/Reporting/Views/_ViewStart.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
/// <summary>
/// The explicit cast throws InvalidCastException if the application instance is of another type.
/// </summary>
protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "/Areas/Reporting/Views/_ViewStart.cshtml"
      
    // The ~ prefix resolves against the application root.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
