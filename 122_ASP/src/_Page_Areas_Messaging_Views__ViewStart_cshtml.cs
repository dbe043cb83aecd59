/*
 * Runs before each view in the Messaging area and gives those views the Settings area's shared
 * layout, unless a view sets its own.
 */
#pragma warning disable 1591

namespace ASP
{
    
    using ASP;
    
    
    /// <summary>
    ///Areas_Messaging_Views__ViewStart_cshtml
    ///</summary>
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not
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
            // The "~" makes the path relative to the application root.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
