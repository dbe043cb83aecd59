/*
 * Renders the shared main header of the SystemNotification area as a Razor view page: Execute
 * writes the header HTML that RenderNotificationPageHeader builds from the current StateManagement
 * session, then a line break. A separate internal factory has a static method that returns a new
 * instance of the page on each call. Warning 1591, for missing XML documentation on public
 * members, is off for the whole document.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Drawing.Imaging;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Apps;
    using A4Survey.Apps.Helper;
    using A4Survey.Apps.Helper.DataAccess;
    using A4Survey.Areas.Api.Controllers;
    using A4Survey.Areas.Api.Helpers;
    using A4Survey.Areas.DBCreator.Controllers;
    using A4Survey.Areas.DBCreator.Models;
    using A4Survey.Areas.DBManager.Controllers;
    using A4Survey.Areas.DBViewer.Controllers;
    using A4Survey.Areas.SystemNotification.Controllers;
    using A4Survey.Areas.SystemNotification.Helper;
    using A4Survey.Areas.SystemNotification.Models;
    using A4Survey.Areas.SystemNotification.Models.DataAccess;
    using A4Survey.BLL;
    using A4Survey.BO;
    using A4Survey.DAL;
    using A4Survey.DAL.SQLite;
    using A4Survey.DAL.sysmacro_dbDataSetTableAdapters;
    using A4Survey.HtmlHelpers;
    using A4Survey.Resources;
    using A4Survey.Security;
    using A4Survey.StateManagement;
    using A4Survey.System;
    using A4Survey.Web.Security;
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin;
    using Microsoft.Owin.Security;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    using System.Web.WebPages.Scopes;
    
    #line default
    #line hidden
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

#line hidden

        #pragma warning disable 1998
        /// <summary>
        /// Write, unlike WriteLiteral, HTML-encodes its argument unless it is an IHtmlString, so
        /// the helper's return type decides whether its markup reaches the page as markup or as
        /// escaped text.
        /// </summary>
        public override void Execute()
        {
            
            #line 6 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// Raw CRLF written unencoded after the header.
WriteLiteral("\r\n");

        }
        #pragma warning restore 1998
    }
}
namespace __ASP {

    /// <summary>
    /// The private constructor means nothing can create this class with new, so only its static
    /// member is used.
    /// </summary>
    internal class FastObjectFactory_app_web_30v32jor {
        private FastObjectFactory_app_web_30v32jor() {
        }
        
        /// <summary>
        /// Each call returns a fresh page object; nothing is cached or shared between calls.
        /// </summary>
        static private object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
        
    }
}
#pragma warning restore 1591
