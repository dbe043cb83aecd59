/*
 * Sets the default layout for views in the Survey area. MVC runs this view-start page before each
 * view under that folder, and its Execute assigns the Survey shared layout path, so those views
 * render inside that layout. Warning 1591, which flags missing XML documentation on public
 * members, is turned off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace ASP
{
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
    using EFProject.Web;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Controllers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.Filters;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.Interfaces;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.Manager;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.ViewModels.Filters;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.ViewModels.Json;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.ViewModels.Options;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Models.ViewModels.Statistics;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using EFProject.Web.Resources;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts the request's application object to global_asax. If the running application object
        /// is of another type, the cast throws InvalidCastException when this property is read.
        /// </summary>
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;
        /// <summary>
        /// Runs before the target view's own code, so any Layout the view sets itself replaces the
        /// value assigned here.
        /// </summary>
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves to the application root, so the path stays valid whatever virtual
    // directory the site is hosted under.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
