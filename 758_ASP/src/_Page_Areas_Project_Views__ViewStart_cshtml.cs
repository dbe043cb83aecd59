/*
 * Makes the Project area's shared layout the default for views rendered beneath this folder.
 */
namespace ASP {
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public override void Execute() {
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
