/*
 * Runs as an MVC view-start page before views under the SystemNotification area's Views folder,
 * giving them a default layout that each view may still override.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // Points at the Settings area's shared layout, not a layout inside SystemNotification.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
