/*
 * Sets the default layout for Project area views: before those views render, Execute assigns the
 * shared Project layout path, which a view keeps unless it sets its own Layout.
 */
namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using FinalProject_WebApp.Data;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the request's application instance is not
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

    
    #line 3 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    // "~" resolves to the application root, however the site is hosted.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

    
    #line default
    #line hidden


        }
    }
}
