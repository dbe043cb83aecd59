#pragma warning disable 1591

namespace ASP
{
    using global::System;
    using System.Web.Mvc;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "7.0.13.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
