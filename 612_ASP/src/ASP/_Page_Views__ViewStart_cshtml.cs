/*
 * Start page for MVC views: Execute assigns the shared layout file that the views render inside.
 */
namespace ASP
{
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Views__ViewStart_cshtml()
        {
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws if the application instance is of any other type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            this.Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
