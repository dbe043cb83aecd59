/*
 * Picks the default page layout for views in the Admin area. MVC runs this start page before each
 * view below its folder, and Execute sets Layout to the Admin shared layout; a view that assigns
 * its own Layout afterwards replaces it.
 */
namespace ASP
{
    using System.Dynamic;
    using System.Security;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Http.WebHost;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web.EF.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web.Helper;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web.Helper.Enum;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web.Helper.Extension;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web.Services;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Web.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using X.PagedList;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Holds no state of its own; the constructor does nothing and all work happens in Execute.
    /// </summary>
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts the running application object to global_asax so code here can reach that type's
        /// members; the cast throws InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

            
            #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
            // The leading tilde makes the path relative to the application root, so it resolves
            // the same whichever controller or action rendered the view.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
