#pragma warning disable 1591

namespace ASP
{
    using DapperAplication;
    using DapperAplication.Infrastructure;
    using DapperAplication.Library;
    using DapperAplication.Models;
    using DapperAplication.Settings;
    using iTextSharp.text.pdf;
    using System.ServiceModel;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 3 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.Areas.Panel.Controllers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.Areas.Panel.Models;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.Common;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.CustomProvider;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.Domain.Entities;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.Domain.Repository.SqlServer.Wrapper;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DapperAplication.Service.ServiceWiki;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Stimulsoft.Report;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
                public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current HttpContext's application object to global_asax; the cast throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs before the requested view, so the Layout it assigns is only a default; a view that
        /// sets its own Layout overrides it.
        /// </summary>
        public override void Execute()
        {
        
        #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
 
    // The leading tilde makes the path relative to the application root, not to this folder.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

    
    #line default
    #line hidden
    
        }
    }
}
#pragma warning restore 1591
