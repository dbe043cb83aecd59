namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using ASP;
    
    /// <summary>
    ///FastObjectFactory_app_web_cclj1qez allows us to create objects without calling a constructor explicitly.
    ///Object creation using "new" is slow when ASP.Net precompilation is used (because of a .Net Framework issue).
    ///This helper class will create instances faster utilizing GetUninitializedObject instead.
    /// </summary>
    internal class FastObjectFactory_app_web_cclj1qez {
        /// <summary>
        /// The private constructor keeps this class from being instantiated; its members are
        /// static.
        /// </summary>
        private FastObjectFactory_app_web_cclj1qez() {
        }
        /// <summary>
        /// Builds a new view-start page for the library section on each call, so the Layout it sets
        /// is never shared between requests.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
