/*
 * Holds a static factory that builds the Reporting view-start page with a plain constructor call
 * and returns it typed only as object. The private constructor means no instance of the factory
 * class can be made from outside it.
 */
namespace __ASP {
    using System.Web;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.DynamicData;
    using System.Web.ApplicationServices;
    using System.Data.Linq;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Web.Configuration;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Caching;
    using System.ComponentModel.DataAnnotations;

    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_zsvii4j1 {
        private FastObjectFactory_app_web_zsvii4j1() {
        }
        /// <summary>
        /// Each call returns a new page instance, so callers must cast the result back to the page
        /// type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
            
        }
    }
}
