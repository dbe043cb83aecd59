/*
 * Sets the layout page for views in the Reporting area. ASP.NET MVC runs a view-start page's
 * Execute before each view in its folder, so the Layout path assigned there becomes those views'
 * default layout.
 */
namespace ASP
{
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
    
    #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity
    
    #line default
    #line hidden
    ;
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
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {


        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }

#line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
/// <summary>
/// Casts the running application object to global_asax; the cast throws InvalidCastException if
/// that object is of another type.
/// </summary>
protected global_asax ApplicationInstance
{
    get
    {
        return (global_asax)Context.ApplicationInstance;
    }
}

public override void Execute()
{
    						
// The "~" prefix resolves the path from the application root.
Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

}
    }
}
#pragma warning restore 1591
