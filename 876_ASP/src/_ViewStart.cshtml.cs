/*
 * Gives views run under this view-start page a default shared layout before each view's own code
 * executes.
 */
namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            // A view can still replace this path by setting its own Layout.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
