/*
 * Gives Razor views under the Admin area that area's shared layout as their default.
 */
namespace ASP {
    using System.Web.Mvc;

    public class _Page_Areas_Admin_Views__ViewStart_cshtml : ViewStartPage {
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }

        public override void Execute() {
            // Views can still set their own Layout, since view-start code runs first.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
