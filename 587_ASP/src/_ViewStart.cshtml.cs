/*
 * Gives views in the Library area a default layout: MVC runs this start page ahead of each view
 * there, and Execute sets the shared Library layout path.
 */
#pragma warning disable 1591

namespace ASP
{
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
   // A view can still assign its own Layout, which replaces this default.
   Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml"; 

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
