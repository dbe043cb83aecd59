/*
 * Supplies a view-start page which, whenever it runs, assigns the Settings area's shared layout as
 * the Layout of the views it applies to.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
#line hidden
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so a differently typed instance
        /// throws InvalidCastException.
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
            
            #line 1 "/Areas/Settings/Views/SystemNotification/_ViewStart.cshtml"
  
    // The leading ~ resolves against the application root.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
            
        }
    }
}
