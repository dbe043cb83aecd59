/*
 * Sets the layout that views under this start page render inside, and exposes the running
 * application typed as global_asax.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the application instance is not a global_asax.
                return ((global::ASP.global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
