/*
 * Provides a static method that returns a new view-start page object through a direct constructor
 * call.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_gz5eennx 类。
    ///用于快速创建 ASP 类的实例。
    ///此类是由运行时动态生成的。
    /// </summary>
    internal class FastObjectFactory_app_web_gz5eennx {
        /// <summary>
        /// The private constructor prevents instances from being created outside the class.
        /// </summary>
        private FastObjectFactory_app_web_gz5eennx() {
        }

        /// <summary>
        /// Each call yields a separate page instance.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
