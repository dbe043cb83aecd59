/*
 * Sets the shared layout for views in the Diagnostics area, and provides a factory method that
 * builds that view-start page. Warning 1591, about missing XML doc comments, is off for the whole
 * file.
 */
#pragma warning disable 1591

namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

#line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves from the web application root.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP
{
    
    
    internal class FastObjectFactory_app_web_m2a5jbpw
    {
        private FastObjectFactory_app_web_m2a5jbpw()
        {
        }

        /// <summary>
        /// Each call returns a new page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
