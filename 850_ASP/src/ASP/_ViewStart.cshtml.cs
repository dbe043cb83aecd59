/*
 * Sets the layout of the views this start page runs for to the shared layout file of the Settings
 * area.
 */
using System.Security.Authentication;
using System.Web.UI;

namespace ASP
{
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
            // This path is in the Settings area, not the SystemNotification area named by the
            // class.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
