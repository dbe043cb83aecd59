/*
 * Exposes a static method that creates the Reporting area's view-start page and returns it as a
 * plain object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.Security.AntiXss;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebSockets;
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.Owin.Security;
    using PELSATO_TabletOrder;
    using PELSATO_TabletOrder.App_Start;
    using PELSATO_TabletOrder.Components;
    using PELSATO_TabletOrder.Controllers;
    using PELSATO_TabletOrder.Domain.Entities;
    using PELSATO_TabletOrder.Extensions;
    using PELSATO_TabletOrder.Models;
    using PELSATO_TabletOrder.Portlets;
    using WebGrease;
    
    internal class FastObjectFactory_app_web_fb3zjldu {
        /// <summary>
        /// A private constructor blocks instances, leaving only the static member.
        /// </summary>
        private FastObjectFactory_app_web_fb3zjldu() {
        }

        /// <summary>
        /// Builds a new page on each call; callers must cast the object result back to the page
        /// type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
