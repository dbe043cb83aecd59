/*
 * Runs before each view under the Home area's Views folder and assigns the shared layout page,
 * with missing-XML-comment warning 1591 suppressed for the whole class.
 */
#pragma warning disable 1591

namespace ASP
{
    
    #line hidden
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
    // The leading "~" resolves from the application root.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}

#pragma warning restore 1591
