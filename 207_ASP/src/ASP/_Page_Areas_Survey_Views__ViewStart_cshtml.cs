/*
 * Sets the default layout for views in the Survey area. As a ViewStartPage, its Execute runs
 * before each view it applies to, and the Layout it assigns becomes those views' layout unless a
 * view sets its own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\_ViewStart.cshtml"



using System.Web;

using System.Web.Mvc;



using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 4 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
// The leading ~ makes this path relative to the application root.
Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
    
    #line default
    #line hidden

        }
    }
}
