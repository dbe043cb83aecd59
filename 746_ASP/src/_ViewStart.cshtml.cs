/*
 * Sets the default shared layout for Razor views in the Home area through a view-start page, which
 * the MVC view engine runs before each such view; the page keeps no state of its own.
 */
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Helpers;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Async;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using Microsoft.CodeAnalysis;
using RideNow;
using RideNow.App_Start;
using RideNow.Areas.Admin.Controllers;
using RideNow.Areas.Customer.Controllers;
using RideNow.Areas.Common.Controllers;
using RideNow.Areas.Driver.Controllers;
using RideNow.Areas.Home.Controllers;
using RideNow.Controllers;
using RideNow.DAL;
using RideNow.Models;

namespace ASP
{
  public class _Page_Areas_Home_Views__ViewStart_cshtml : ViewStartPage
  {
    /// <summary>
    /// Casts the running application object to the global_asax type; the cast throws if the
    /// instance is of another type.
    /// </summary>
    protected global_asax ApplicationInstance => (global_asax) this.Context.ApplicationInstance;

    /// <summary>
    /// A view can still replace this path by setting Layout itself, because its own code runs after
    /// this assignment.
    /// </summary>
    public override void Execute() => this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
  }
}
