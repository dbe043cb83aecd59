/*
 * Points views in the Home area at one shared layout file by setting Layout each time this start
 * page executes, and adds a static method that creates a new instance of that start page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;

    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // A view that assigns Layout itself replaces this value, because the start page runs
            // first.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    #pragma warning disable 1591

    internal class FastObjectFactory_app_web_ex21t5e2
    {
        private FastObjectFactory_app_web_ex21t5e2()
        {
        }

        /// <summary>
        /// Calls the parameterless constructor and returns the page typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
