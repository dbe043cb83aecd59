/*
 * Runs ahead of views in the Home area's Views folder and gives them a shared layout page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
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
                // The cast throws if the running application object is not a global_asax.
                return (global_asax)Context.ApplicationInstance;
            }
        }

        public override 
void 
Execute()
        {
            
   // Views can still replace this layout by setting Layout themselves.
   Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml"; 

        }
    }
}
