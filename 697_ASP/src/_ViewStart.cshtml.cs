/*
 * Points every view in the Survey area at one shared layout by setting Layout in Execute, which
 * MVC runs before each such view.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    /// <summary>
    /// Code-behind for ~/Areas/Survey/Views/_ViewStart.cshtml
    /// </summary>
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException on access if the running application object isn't a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            // The path is application-relative, so "~" resolves from the site root.
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
