/*
 * Sets the default Razor layout for the views this view-start page covers by assigning Layout in
 * Execute.
 */
namespace ASP
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using System.Web;
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Portal_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
// The "~" prefix resolves from the application root.
Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
