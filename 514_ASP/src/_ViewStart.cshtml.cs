/*
 * Gives every view under the Project area a default layout: the view engine runs Execute before
 * each view there, and it points Layout at the area's shared layout page.
 */
namespace ASP {
    
    
    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using BelvoTro;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using BelvoTro.Areas.Project.Models;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
         /// <summary>
         /// Casts the current request's application object to global_asax; the direct cast throws
         /// InvalidCastException if the running application is of another type.
         /// </summary>
         protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
        
            #line 8 "..\..\Areas\Project\Views\_ViewStart.cshtml"
            // The path is app-relative through "~". A view that sets its own Layout overrides this
            // default.
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
