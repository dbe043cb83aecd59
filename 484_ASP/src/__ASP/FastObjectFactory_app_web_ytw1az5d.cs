/*
 * Provides one private static method per debugger control, each returning a fresh instance as an
 * object. The private constructor means the class itself is never instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    internal class FastObjectFactory_app_web_ytw1az5d {
        
        private FastObjectFactory_app_web_ytw1az5d() {
        }
        
        private static object Create_ASP_debuggers_logoutputdebugger_ascx() {
            return new ASP.debuggers_logoutputdebugger_ascx();
        }
        
        private static object Create_ASP_debuggers_debugtestmode_ascx() {
            return new ASP.debuggers_debugtestmode_ascx();
        }
    }
}
