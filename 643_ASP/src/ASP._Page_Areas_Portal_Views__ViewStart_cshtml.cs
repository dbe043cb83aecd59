/*
 * Assigns a shared layout path as the default for views that run after this view-start page.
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
                // Casts the request's application instance to global_asax, so any other instance
                // type would throw InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
