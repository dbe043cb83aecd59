/*
 * Runs before the views in its folder and subfolders and gives each of them the shared layout page
 * unless the view sets its own.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
