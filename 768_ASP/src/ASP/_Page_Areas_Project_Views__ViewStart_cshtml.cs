/*
 * Points views in the Project area at the area's shared layout. As an MVC view start page, its
 * Execute runs before those views render and assigns Layout, which the views keep unless they set
 * their own.
 */
namespace ASP {
    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    using PeldalorOrderSystem.Models;
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so it throws InvalidCastException when the running application
                // object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
            
        }
    }
}
