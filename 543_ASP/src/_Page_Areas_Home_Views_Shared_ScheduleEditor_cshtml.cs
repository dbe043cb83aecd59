/*
 * Renders parts of a view typed on ScheduleDefinitionModel. One private method writes the Fancybox
 * stylesheet bundle, and another writes the schedule script bundle. Each bundle is placed between
 * a newline plus indent and a closing newline. Fixed text goes through WriteLiteral and bundle
 * markup through Write.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey.Models;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using System.Web.Optimization;
    
    #line 1 "E:\SourcesCloudBase\App-acuity-survey.worktrees\branch-Personal_insights\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml : System.Web.Mvc.WebViewPage<ScheduleDefinitionModel>
    {
        public _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so a different runtime type
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        private void @__RazorDirectiveNameAndValueProcessed()
        {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 2 "E:\SourcesCloudBase\App-acuity-survey.worktrees\branch-Personal_insights\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
// Styles.Render turns the virtual bundle path into link tags and returns an IHtmlString, so Write
// emits it without HTML-encoding.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
        private void @__RazorDirectiveTokenHelpers__()
        {
((System.Action)(() => {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 4 "E:\SourcesCloudBase\App-acuity-survey.worktrees\branch-Personal_insights\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
Write(Scripts.Render("~/bundles/schedule"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

}
))();
        }
    }
}
#pragma warning restore 1591
