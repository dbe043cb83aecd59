/*
 * Sets the default layout for views that this view-start page runs before, by assigning a shared
 * layout path when the page executes, and provides a factory method that builds the page.
 */
#pragma warning disable 1591

namespace ASP
{
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws if the running application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

#line 6 "..\..\Areas\Project\Views\_ViewStart.cshtml"
// Views that set their own Layout override this default.
Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

#line default
#line hidden


        }
    }
}
namespace __ASP
{
    #line 1 ""
    internal class FastObjectFactory_app_web_4gb224ez
    {
        private FastObjectFactory_app_web_4gb224ez()
        {
        }

        /// <summary>
        /// Each call returns a new page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() => new ASP._Page_Areas_Project_Views__ViewStart_cshtml();

    }

    #line default
}
#pragma warning restore 1591
