/*
 * Runs before each view in the Panel area's Views folder and gives those views a shared layout
 * page, which a view can still replace by setting its own layout.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.WebPages;
using ASP;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;

namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so the cast throws if the
        /// running application is another type.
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
            // The leading "~" resolves the path from the application root rather than from this
            // file's folder.
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
