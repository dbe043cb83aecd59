namespace ASP
{
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; any other application type throws
        /// InvalidCastException.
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
            
            #line 1 "..\..\Home\Views\_ViewStart.cshtml"
            // Sets the default layout for views this start page runs before; a view can still
            // replace it.
            this.Layout = "~/Home/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
