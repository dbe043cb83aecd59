/*
 * Renders a view with no layout whose whole output is two line breaks.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden


    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the request's application object isn't a global_asax.
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            Layout = null;

            WriteLiteral("\r\n\r\n");
        }

    }
}
#pragma warning restore 1591
