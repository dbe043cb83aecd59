/*
 * Runs before the views it covers and gives them one shared default layout, which each view may
 * still override.
 */
namespace ASP
{
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Portal_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The leading "~" resolves this path from the application root.
            this.Layout = "~/Views/Shared/_Layout.cshtml";;
        }
    }
}
