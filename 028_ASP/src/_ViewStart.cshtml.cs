/*
 * Sets the default layout for views in the Project area: MVC runs this view-start page before each
 * view under its folder, and Execute assigns the area's shared layout path, which a view can still
 * replace by setting Layout itself.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;
using System.Web.Optimization;
using System.Web.Routing;
using WebGrease.Css.Extensions;
using System.Data.Entity;
using ManpowerSystem.Models;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Net.Http;
using Microsoft.AspNet.SignalR;
using OfficeOpenXml;
using OfficeOpenXml.Table.PivotTable;


#line hidden
namespace ASP
{
    #line hidden
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Direct cast, so this throws InvalidCastException if the running application
                // object is not a global_asax.
                return (global_asax)(Context.ApplicationInstance);
            }
        }
        public override void Execute()
        {

Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
}
    }
}
