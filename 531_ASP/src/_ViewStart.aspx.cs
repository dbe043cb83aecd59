/*
 * Razor views that run this start page get a shared layout file from the Settings area as their
 * default layout.
 */
namespace ASP
{
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not
                // global_asax.
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            // Views can still set their own Layout to override this.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
