namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the request's application instance to global_asax, so reading this property throws
        /// InvalidCastException if the running application object is of another type.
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
            // Gives views under the Diagnostics area this shared layout by default; a view may
            // still assign its own Layout.
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}


namespace __ASP
{
    
    
    class FastObjectFactory_app_web_1ajevyyh
    {
        private FastObjectFactory_app_web_1ajevyyh()
        {
        }
        
        /// <summary>
        /// Returns a new view-start page on each call, built with its parameterless constructor.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
