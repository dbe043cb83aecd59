/*
 * Runs before views in this folder and assigns them the shared layout, which they keep unless they
 * set their own.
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
                // Throws InvalidCastException if the running application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
