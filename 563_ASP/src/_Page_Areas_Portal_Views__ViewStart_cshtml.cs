/*
 * Assigns the shared application layout to views before they render.
 */
namespace ASP
{
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }

        public override void Execute() {
            // The tilde makes the path resolve from the application root.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
