/*
 * Sets the shared layout for views under the Project area's Views folder: ASP.NET MVC runs this
 * view-start page before each view there, and Execute assigns the layout path.
 */
namespace ASP {
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using WebGrease.Css.Extensions;


    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // A view can still override this by setting its own Layout.
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
