/*
 * Runs before each view in its folder and sets the layout that view renders inside, unless the
 * view assigns its own.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using GainDevOps.Website;

    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// The direct cast throws if the running application object is not global_asax.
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
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
