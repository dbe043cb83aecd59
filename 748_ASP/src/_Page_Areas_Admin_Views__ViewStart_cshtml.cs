/*
 * Gives views in the Admin area the shared admin layout by default, because a ViewStartPage runs
 * before each view in its folder and subfolders.
 */
namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    public class _Page_Areas_Admin_Views__ViewStart_cshtml : ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            // The leading ~ resolves from the application root.
            base.Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
