/*
 * Supplies a default layout for Razor views: as an MVC view-start page, its Execute runs ahead of
 * the views it covers and sets the layout they render inside.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Web.Http.Filters;
using System.Web.Http.Hosting;
using System.Web.Http.Metadata;
using System.Web.Http.Results;
using System.Web.Http.Validation;
using System.Web.Http.ValueProviders;
using System.Web.Http.WebHost.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Async;
using System.Web.Optimization;
using System.Web.Razor;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.WebPages;
using WebGrease.Css.Extensions;
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the request's application object to global_asax; the cast throws
                // InvalidCastException if the running application is another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The ~ resolves to the application root; a view that assigns Layout itself replaces
            // this value.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
