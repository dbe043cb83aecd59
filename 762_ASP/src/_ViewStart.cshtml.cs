/*
 * Runs as a view start page ahead of the views it covers and assigns them a shared layout, so
 * their output renders inside that layout's frame.
 */
namespace ASP
{
    using System.Data.Linq;
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The path points into the Settings area's shared views, so edits to that layout also
            // change every view this start page covers.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
