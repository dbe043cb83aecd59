    /*
     * Holds one internal factory class with nineteen private static methods, each returning a new
     * instance of one page or user-control class as Object. Seventeen of them build .aspx page
     * classes, including the CCAuthenticated, CloseSession and IRA_Instructions pages above. The
     * other two build the topwithoutnav_ascx control above and sentmsg_ascx. Each call runs the
     * target's parameterless constructor, so the first call for a type also runs that type's
     * one-time resource and dependency setup.
     */
    namespace __ASP {
        #pragma warning disable 1591
    
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.MobileControls;
    using System.Web.ApplicationServices;

    /// <summary>
    /// The private constructor stops instances of the factory being made, and every member is
    /// static. Because the create methods are private, code outside the class can reach them only
    /// through reflection, for example by binding delegates to them.
    /// </summary>
    internal class FastObjectFactory_app_web_snhz1izq {
        private FastObjectFactory_app_web_snhz1izq() {}
        private static Object Create_ASP_messageeditor_aspx() {
            // Returns a fresh instance on every call; nothing is cached between calls.
            return new ASP.messageeditor_aspx();
        }
        private static Object Create_ASP_topwithoutnav_ascx() {
            // User-control factory: the returned object's constructor fills its static string
            // resource the first time it runs.
            return new ASP.topwithoutnav_ascx();
        }
        private static Object Create_ASP_selectprojects_aspx() {
            return new ASP.selectprojects_aspx();
        }
        private static Object Create_ASP_servervars_aspx() {
            return new ASP.servervars_aspx();
        }
        private static Object Create_ASP_footer_aspx() {
            return new ASP.footer_aspx();
        }
        private static Object Create_ASP_agentmailbox_aspx() {
            return new ASP.agentmailbox_aspx();
        }
        private static Object Create_ASP_verticaltb_aspx() {
            return new ASP.verticaltb_aspx();
        }
        private static Object Create_ASP_closesession_aspx() {
            // Builds the CloseSession page defined above, whose constructor sets its path and,
            // once per type, its resource and dependencies.
            return new ASP.closesession_aspx();
        }
        private static Object Create_ASP_sessionclosed_aspx() {
            return new ASP.sessionclosed_aspx();
        }
        private static Object Create_ASP_callfirstintweb_aspx() {
            return new ASP.callfirstintweb_aspx();
        }
        private static Object Create_ASP_ira_instructions_aspx() {
            // Creates the IRA_Instructions page. Its control tree is built later, when
            // FrameworkInitialize runs, not here.
            return new ASP.ira_instructions_aspx();
        }
        private static Object Create_ASP_closesentinel_aspx() {
            return new ASP.closesentinel_aspx();
        }
        private static Object Create_ASP_ora_confirm_aspx() {
            return new ASP.ora_confirm_aspx();
        }
        private static Object Create_ASP_sentmsg_ascx() {
            return new ASP.sentmsg_ascx();
        }
        private static Object Create_ASP_ccauthenticated_aspx() {
            // Builds the CCAuthenticated page defined above, returned as Object like every other
            // method here.
            return new ASP.ccauthenticated_aspx();
        }
        private static Object Create_ASP_displaymsg_aspx() {
            return new ASP.displaymsg_aspx();
        }
        private static Object Create_ASP_vxalert_aspx() {
            return new ASP.vxalert_aspx();
        }
        private static Object Create_ASP_legalnoticeauthorization_aspx() {
            return new ASP.legalnoticeauthorization_aspx();
        }
        private static Object Create_ASP_selectcontacts_aspx() {
            return new ASP.selectcontacts_aspx();
        }
    }
}
    #pragma warning restore 1591
