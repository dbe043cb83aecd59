/*
 * Assigns the shared Survey layout as the default page layout for views in the Survey area, since
 * the view-start page runs before each of those views.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.WebPages;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so the getter throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {

        
        #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves the path from the application root.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden

        }
    }
}
