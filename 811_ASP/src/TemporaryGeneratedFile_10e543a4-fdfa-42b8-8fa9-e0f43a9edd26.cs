/*
 * Sets the layout for views in the Survey area, and supplies a factory method that builds that
 * view-start page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

#line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    // The "~" makes the layout path relative to the application root, not to this view's folder.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_toikjcpe
    ///</summary>
    internal class FastObjectFactory_app_web_toikjcpe
    {
        private FastObjectFactory_app_web_toikjcpe() {
        }
        /// <summary>
        /// Each call returns a new page instance.
        /// </summary>
        private static object @Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
