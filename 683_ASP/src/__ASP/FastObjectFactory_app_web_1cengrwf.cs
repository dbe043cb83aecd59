/*
 * Holds a static method that returns a new instance of the Reporting area's view-start page. The
 * private constructor stops the holder class itself from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    
    
    internal class FastObjectFactory_app_web_1cengrwf {
        
        private FastObjectFactory_app_web_1cengrwf() {
        }
        
        /// <summary>
        /// Each call builds a new page object, so no page state is shared between callers.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
