/*
 * Holds a static factory method that creates the Library-area view-start page with no arguments;
 * the private constructor keeps the class from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using MIS_DorvoVel;
    using System.Web.Optimization;
    using System.Web.Script.Serialization;
    using System.Web.UI.WebControls;
    
    internal class FastObjectFactory_app_web_i5q0pywz {
        
        private FastObjectFactory_app_web_i5q0pywz() {
        }
        
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            // Each call returns a new page instance, typed as object.
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
