namespace __ASP
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// FastObjectFactory_app_web_25gpg5qt class.
    /// This class is used to create an object without using reflection.
    /// </summary>
    internal class FastObjectFactory_app_web_25gpg5qt
    {
        /// <summary>
        /// The private constructor keeps this class from being instantiated; only its static member
        /// is meant for use.
        /// </summary>
        private FastObjectFactory_app_web_25gpg5qt()
        {
        }

        /// <summary>
        /// Each call returns a fresh start page, created directly instead of through reflection.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
