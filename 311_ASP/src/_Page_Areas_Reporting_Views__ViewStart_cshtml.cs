/*
 * Assigns the shared layout for views in the Reporting area, since the view engine runs this start
 * page before rendering views under that folder.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    /// _Page_Areas_Reporting_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                // An explicit cast, so it throws if the running application instance is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            
        #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The ~ resolves from the application root, and views that set their own Layout override this
    // one.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden
        }
    }
}

#pragma warning restore 1591
