namespace ASP
{
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax, so the cast throws if the
        /// running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line hidden
        public override void Execute()
        {


        #line 3 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
  
    // Pages under the Messaging area render inside the Settings area's shared layout, a path
    // outside Messaging.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
