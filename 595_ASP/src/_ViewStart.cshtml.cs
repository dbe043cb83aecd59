namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast fails at runtime if the application instance is not the global_asax
                // type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

            
            #line 8 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
 // Every view rendered under this area inherits this layout unless the view sets its own Layout,
 // so changing the path here restyles all diagnostics pages at once.
 Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP {
    /// <summary>
    /// Helper class that provides fast object factories for some types used in this assembly.
    /// </summary>
    internal class FastObjectFactory_app_web_ihql2ibf {
        
        private FastObjectFactory_app_web_ihql2ibf() {
        }
        
        /// <summary>
        /// Fast object factory for the ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            // Builds the start page directly so no reflection is needed.
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
