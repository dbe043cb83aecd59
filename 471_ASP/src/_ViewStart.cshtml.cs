/*
 * Runs before each view it applies to and sets the layout page those views render inside.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Casting fails with an InvalidCastException if the request's application instance is not
        /// a global_asax.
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
            // The leading ~ resolves the path from the application root.
            this.Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
