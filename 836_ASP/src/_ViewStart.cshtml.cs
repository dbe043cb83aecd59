/*
 * Assigns the shared Survey layout as the starting layout for views in the Survey area's Views
 * folder before each of them renders.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // Views run after this page, so one can still replace this layout itself.
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
