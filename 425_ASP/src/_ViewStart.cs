/*
 * Sets the Survey area's shared layout for the views this start page runs before, and provides a
 * private factory method that builds the page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        new protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
            
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_mafbyyuf
    {
        private FastObjectFactory_app_web_mafbyyuf()
        {
        }

        /// <summary>
        /// Each call returns a new page instance; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
