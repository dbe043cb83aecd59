/*
 * Gives views a default layout: Execute assigns the shared layout path, which a view run after it
 * may still replace with its own Layout value.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the running application object to global_asax, so this throws
                // InvalidCastException if the application is another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Home\Views\_ViewStart.cshtml"

Layout = "~/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
