/*
 * Runs before each view in the Panel area's Views folder and sets its default layout page.
 */
using System.Web;
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the application object is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
