/*
 * Runs before each view in the Survey area and sets the layout those views render inside, unless a
 * view sets its own.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
