/*
 * Sets the default layout page that ASP.NET MVC views render inside, by assigning a layout path in
 * Execute.
 */
namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the request's application object is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\_ViewStart.cshtml"
            // The ~ prefix resolves the path from the application root, so views in any folder get
            // the same layout.
            this.Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
