/*
 * Assigns the shared Panel layout as the default layout for views that run this start page before
 * rendering.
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
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
    // The leading "~" makes the layout path resolve from the application root rather than from the
    // view's folder.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
