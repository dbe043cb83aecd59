/*
 * Sets the default layout for views under this folder, since MVC runs this view-start page before
 * each such view renders.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws if it is another
        /// type.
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

            // A view can still replace this path by setting its own Layout.
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
