/*
 * Gives views a default layout by setting Layout when this start page executes.
 */
namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

            
            // "~/" resolves from the application root; a view can replace this by setting its own
            // Layout.
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
};
#pragma warning restore 1591
