		/*
		 * Assigns the shared layout path when this view-start page executes, so the views it runs
		 * ahead of render inside that layout.
		 */
		#pragma warning disable 1591

		namespace ASP
{
    
    /// <summary>
    /// _Page_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the running application object
                // is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\_ViewStart.cshtml"
            // The ~ resolves against the application root.
            this.Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
