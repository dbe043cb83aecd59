/*
 * Renders the Respondent Quit view. A static factory method builds the page object, and the page's
 * Execute writes its output with no layout. The factory and the page share no state, and each
 * Create call returns a fresh page instance.
 */
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_i30psict class.
    ///</summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    internal class FastObjectFactory_app_web_i30psict {
        
        /// <summary>
        /// The private constructor keeps this type from being instantiated, so its members can only
        /// be reached statically.
        /// </summary>
        private FastObjectFactory_app_web_i30psict()  {
        }
        
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            // The page comes back typed as object, so callers must cast it to the page type before
            // using it.
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
namespace ASP {
    using System.ComponentModel.DataAnnotations;
    using System.IO.Compression;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Timers;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Util;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.IdentityModel;
    using Microsoft.Owin;
    using Microsoft.Owin.Security;
    using Microsoft.Owin.Security.Cookies;
    using Microsoft.Owin.Security.OAuth;
    using Owin;
    using System.Web.WebPages;
    
    
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Views_Respondent_Quit_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // This is a direct cast, so it throws InvalidCastException if the running
                // application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
#line 1 "..\..\Views\Respondent\Quit.cshtml"
  
    // A null layout means the page's output is sent as it is, without being wrapped in a layout
    // page.
    Layout = null;

#line default
#line hidden
// The whole response body is two CRLF line breaks, and nothing else is written.
WriteLiteral("\r\n\r\n");





        }
    }
}
#pragma warning restore 1591
