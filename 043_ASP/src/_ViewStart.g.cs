#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using global::System;
    using global::System.Web;
    using global::System.Web.Mvc;
    using global::System.Web.WebPages;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 3 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
