/*
 * Gives every view under the Diagnostics area a shared layout, by setting the layout path when the
 * MVC framework runs this view-start page ahead of those views.
 */
namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Http;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts the running application object to global_asax, so this throws an
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

            // The leading tilde makes the path relative to the application root.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
