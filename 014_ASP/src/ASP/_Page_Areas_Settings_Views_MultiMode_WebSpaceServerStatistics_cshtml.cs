namespace ASP {
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Settings\Views\MultiMode\WebSpaceServerStatistics.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using Resources;
    
    #line 2 "..\..\Areas\Settings\Views\MultiMode\WebSpaceServerStatistics.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/WebSpaceServerStatistics.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode_WebSpaceServerStatistics_cshtml : System.Web.Mvc.WebViewPage<int>
    {
        public _Page_Areas_Settings_Views_MultiMode_WebSpaceServerStatistics_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {


Layout = "~/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/settings/multimode"));

WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            \"Se" +
"rverName\": \"");

Write(Html.Raw(Resources.Labels.ServerName));

WriteLiteral("\",\r\n            \"ProjectName\": \"");

Write(Html.Raw(Resources.Labels.ProjectName));

WriteLiteral("\",\r\n            \"AvgResponseTime\": \"");

Write(Html.Raw(Resources.Labels.AvgResponseTime));

WriteLiteral("\",\r\n            \"MaxResponseTime\": \"");

Write(Html.Raw(Resources.Labels.MaxResponseTime));

WriteLiteral("\",\r\n            \"MaxConcurrentConnections\": \"");

Write(Html.Raw(Resources.Labels.MaxConcurrentConnections));

WriteLiteral("\",\r\n            \"RequestCount\": \"");

Write(Html.Raw(Resources.Labels.RequestCount));

WriteLiteral("\",\r\n            \"ConnectionCount\": \"");

Write(Html.Raw(Resources.Labels.ConnectionCount));

WriteLiteral("\",\r\n            \"AbnormalDisconnectionCount\": \"");

Write(Html.Raw(Resources.Labels.AbnormalDisconnectionCount));

WriteLiteral("\",\r\n            \"RejectedConnectionCount\": \"");

Write(Html.Raw(Resources.Labels.RejectedConnectionCount));

WriteLiteral("\",\r\n            \"ErrorCount\": \"");

Write(Html.Raw(Resources.Labels.ErrorCount));

WriteLiteral("\",\r\n            \"ServerStatistics\": \"");

Write(Html.Raw(Resources.Titles.ServerStatistics));

WriteLiteral("\",\r\n            \"Today\": \"");

Write(Html.Raw(Resources.Labels.Today));

WriteLiteral("\",\r\n            \"ThisWeek\": \"");

Write(Html.Raw(Resources.Labels.ThisWeek));

WriteLiteral("\",\r\n            \"ThisMonth\": \"");

Write(Html.Raw(Resources.Labels.ThisMonth));

WriteLiteral("\",\r\n            \"Custom\": \"");

Write(Html.Raw(Resources.Labels.Custom));

WriteLiteral("\",\r\n            \"From\": \"");

Write(Html.Raw(Resources.Labels.From));

WriteLiteral("\",\r\n            \"To\": \"");

Write(Html.Raw(Resources.Labels.To));

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

   } );
WriteLiteral("\r\n<div class=\"modernEditor compact v-serverStatistics\">\r\n    <div class=" +
"\"header\">\r\n        <div class=\"title\">");

#line 107 "..\..\Areas\Settings\Views\MultiMode\WebSpaceServerStatistics.cshtml"
                      Write(Pages.Project_Diagnostics_Index);

#line default
#line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div class=\"content\">\r\n        <div class=\"v-tableCon" +
"tainer\">\r\n            <div class=\"h-serverStatisticsTable\"></div>\r\n");
WriteLiteral("            ");

#line 111 "..\..\Areas\Settings\Views\MultiMode\WebSpaceServerStatistics.cshtml"
       Write(Html.Hidden("WebSpaceId", Model));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div class=\"footer\">\r\n        <span cla" +
"ss=\"link-button button-close\" onclick=\"return modalDialog.close()\">");

#line 114 "..\..\Areas\Settings\Views\MultiMode\WebSpaceServerStatistics.cshtml"
                                                                       Write(Labels.Close);

#line default
#line hidden
WriteLiteral("</span>\r\n    </div>\r\n</div>");
        }
    }
}
