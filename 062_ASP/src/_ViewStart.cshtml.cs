/*
 * Sets the shared layout for views in the Admin area, since MVC runs this view-start page before
 * rendering each view there.
 */
namespace ASP
{
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            this.Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
