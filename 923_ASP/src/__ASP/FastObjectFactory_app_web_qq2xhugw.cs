/*
 * Holds one static creation method for each of the seven mobile user-control classes. Each method
 * takes no arguments and returns a new instance typed as object. Every call therefore gives a
 * separate control with its own child tree, built when its FrameworkInitialize runs.
 */
namespace __ASP {
    using System.Security.Permissions;
    
    
    internal class FastObjectFactory_app_web_qq2xhugw {
        
        /// <summary>
        /// The private constructor blocks instances, so only the static methods are usable.
        /// </summary>
        private FastObjectFactory_app_web_qq2xhugw() {
        }
        
        private static object Create_ASP_usercontrols_mobile_printresponsesbutton_ascx() {
            // Returns a new instance on each call; instances are never cached or shared.
            return new ASP.usercontrols_mobile_printresponsesbutton_ascx();
        }
        
        private static object Create_ASP_usercontrols_mobile_languageselector_ascx() {
            return new ASP.usercontrols_mobile_languageselector_ascx();
        }
        
        private static object Create_ASP_usercontrols_mobile_pageheader_ascx() {
            return new ASP.usercontrols_mobile_pageheader_ascx();
        }
        
        private static object Create_ASP_usercontrols_mobile_surveyshortcuts_ascx() {
            return new ASP.usercontrols_mobile_surveyshortcuts_ascx();
        }
        
        private static object Create_ASP_usercontrols_mobile_progressbar_ascx() {
            return new ASP.usercontrols_mobile_progressbar_ascx();
        }
        
        private static object Create_ASP_usercontrols_mobile_surveynavigation_ascx() {
            return new ASP.usercontrols_mobile_surveynavigation_ascx();
        }
        
        private static object Create_ASP_usercontrols_mobile_questionblockcontainer_ascx() {
            return new ASP.usercontrols_mobile_questionblockcontainer_ascx();
        }
    }
}
