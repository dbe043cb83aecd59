/*
 * Creates the Diagnostics area's view-start page, whose Execute sets the shared Diagnostics
 * layout, through a parameterless static method that calls its constructor directly and returns it
 * typed as object.
 */
namespace __ASP {
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Authentication;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Transactions;
    using System.Web;
    using System.Web.ApplicationServices;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Management;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Util;
    using System.Web.WebPages;
    using System.Xml.XPath;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    internal class FastObjectFactory_app_web_wnxzuaiv {
        
        /// <summary>
        /// The private constructor keeps the class from being instantiated, so its static method is
        /// its only use.
        /// </summary>
        private FastObjectFactory_app_web_wnxzuaiv() {
        }
        
        /// <summary>
        /// Each call returns a new page instance; nothing is cached or shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
