/*
 * Sets the Panel area's shared layout; MVC runs this start page before views under that folder, so
 * they use this layout unless they assign their own.
 */
namespace ASP
{
#pragma warning disable 1591

    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
