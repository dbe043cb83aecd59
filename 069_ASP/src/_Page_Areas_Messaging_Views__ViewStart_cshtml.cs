/*
 * Runs before each view in the Messaging area's Views folder and gives those views the Settings
 * area's shared layout.
 */
namespace ASP
{
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casting throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
            // Messaging views render inside the Settings area's layout.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
