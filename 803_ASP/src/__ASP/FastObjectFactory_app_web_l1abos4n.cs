/*
 * Creates the compiled Razor settings-view pages, with one parameterless static method per page
 * type. Each method calls that page's constructor with new and returns the result typed as object.
 * The class keeps no state.
 */
namespace __ASP {
    using TelvoTia;
    using System.Web;
    using System.Web.Management;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mobile;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.UI.MobileControls;
    
    
    internal class FastObjectFactory_app_web_l1abos4n {

        /// <summary>
        /// Private, so code outside the class cannot construct it; every member is static.
        /// </summary>
        private FastObjectFactory_app_web_l1abos4n() {
        }

        /// <summary>
        /// Each call returns a new page object and caches nothing, so two callers never share page
        /// state.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Settings_Questionnaire_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_Questionnaire_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Settings_Offline_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_Offline_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Settings_Session_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_Session_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Settings_Mobile_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_Mobile_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Settings_Termination_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_Termination_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Settings_General_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_General_cshtml();
        }

        /// <summary>
        /// The page built here chooses its shared settings layout and writes the access form when
        /// its Execute method runs.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Settings_Access_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Settings_Access_cshtml();
        }
    }
}
