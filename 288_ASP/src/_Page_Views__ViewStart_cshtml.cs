/*
 * Sets the default layout for views. As an MVC view-start page, its Execute runs before each view
 * under the Views folder and assigns the shared layout, which a view can replace by setting its
 * own Layout.
 */
namespace ASP {
    using System.Drawing.Imaging;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Routing;
    using System.Web.UI.HtmlControls;
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax, so it throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            // The ~ makes the path relative to the application root.
            Layout = "~/Views/Shared/_Layout.cshtml";
            
        }
    }
}
