/*
 * Sets the layout for views in the Project area: when MVC runs this view-start page before a view,
 * it assigns the area's shared _Layout.cshtml.
 */
namespace ASP {
    using System.Net.Mail;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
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

    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax, and throws InvalidCastException
        /// if it is some other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
            // The leading ~ resolves from the application root, so this path works for views at
            // any folder depth.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
