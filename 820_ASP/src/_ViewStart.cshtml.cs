/*
 * Sets the shared layout for Panel-area views by assigning the Layout path when this view-start
 * page executes.
 */
namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the application instance is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
