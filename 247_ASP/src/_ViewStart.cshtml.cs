/*
 * Assigns the shared layout page that MVC views started through this view-start page render
 * inside.
 */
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
                // The cast throws InvalidCastException if the running application object is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The "~" resolves from the application root.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
