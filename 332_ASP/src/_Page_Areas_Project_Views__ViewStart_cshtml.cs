/*
 * Runs before the views under Areas/Project/Views and gives them the shared Project layout, so
 * they render inside it unless a view sets its own Layout.
 */
namespace ASP {
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mobile;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    using global::System.Web.Mvc;
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if it is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
   // The "~" path is relative to the application root and must name an existing layout file, or
   // the view cannot render.
   Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml"; 
            
            #line default
            #line hidden
        }
    }
}
