/*
 * Builds the view-start page through a static factory method, and the private constructor keeps
 * the factory class itself from being instantiated.
 */
#pragma warning disable 1591

namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    internal class FastObjectFactory_app_web_dwk3jc0d {
        
        private FastObjectFactory_app_web_dwk3jc0d() {
        }
        
        /// <summary>
        /// Each call returns a fresh page object, so separate calls never share page state through
        /// this method.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}

#pragma warning restore 1591
