/*
 * Runs ahead of views in the Project area and gives them the area's shared layout, which a view
 * can still replace by setting its own Layout.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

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
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
