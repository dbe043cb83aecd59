/*
 * Gives views started by this page a shared layout by assigning its app-relative path when Execute
 * runs.
 */
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application is not global_asax.
                return (global_asax)Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
