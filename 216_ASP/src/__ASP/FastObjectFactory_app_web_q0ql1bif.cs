/*
 * Holds a static method that builds the Settings area's view-start page with a plain constructor
 * call and returns it typed as object. The holder class cannot be created from outside, because
 * its only constructor is private.
 */
namespace __ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;

    ///<summary>
    ///ASP._Page_Areas_Settings_Views__ViewStart_cshtml
    ///</summary>
    internal class FastObjectFactory_app_web_q0ql1bif
    {
        /// <summary>
        /// Private, so the type serves only as a holder for its static creation method.
        /// </summary>
        private FastObjectFactory_app_web_q0ql1bif() { }

        ///<summary>
        ///Create an instance of ASP._Page_Areas_Settings_Views__ViewStart_cshtml
        ///</summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() { return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml(); }
    }
}
