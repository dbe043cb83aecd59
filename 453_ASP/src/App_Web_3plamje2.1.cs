/*
 * Assigns the Panel area's shared layout to views that run under this start page, and supplies a
 * static factory method that builds new instances of that start page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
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
            // The leading ~ makes the path relative to the application root.
            this.Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_3plamje2
    {
        
        private FastObjectFactory_app_web_3plamje2()
        {
        }
        
        /// <summary>
        /// Returns a fresh start page on every call. The private constructor keeps the factory
        /// class itself from being instantiated.
        /// </summary>
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
