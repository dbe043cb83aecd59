/*
 * Sets the layout page for views in the SystemNotification area, which MVC runs before rendering
 * each view there.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;

    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The path points into the Settings area, so these views share that area's layout.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
