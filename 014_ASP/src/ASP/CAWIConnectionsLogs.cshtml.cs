#pragma warning disable 1591

namespace ASP
{
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Resources;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/CAWIConnectionsLogs.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode_CAWIConnectionsLogs_cshtml : System.Web.Mvc.WebViewPage<int>
    {
        public _Page_Areas_Settings_Views_MultiMode_CAWIConnectionsLogs_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
  
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
Write(Scripts.Render("~/bundles/settings/multimode"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"ServerName\": \"");

            
            #line 11 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                       Write(Html.Raw(Resources.Labels.ServerName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"IpAddress\": \"");

            
            #line 12 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                      Write(Html.Raw(Resources.Labels.IpAddress));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RecordNo\": \"");

            
            #line 13 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                     Write(Html.Raw(Resources.Labels.RecordNo));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ResultCode\": \"");

            
            #line 14 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                       Write(Html.Raw(Resources.Labels.ResultCode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastQuestion\": \"");

            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                         Write(Html.Raw(Resources.Labels.LastQuestion));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LoginTime\": \"");

            
            #line 16 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                      Write(Html.Raw(Resources.Labels.LoginTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LogoutTime\": \"");

            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                       Write(Html.Raw(Resources.Labels.LogoutTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Today\": \"");

            
            #line 18 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                  Write(Html.Raw(Resources.Labels.Today));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisWeek\": \"");

            
            #line 19 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                    Write(Html.Raw(Resources.Labels.ThisWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisMonth\": \"");

            
            #line 20 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                     Write(Html.Raw(Resources.Labels.ThisMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Custom\": \"");

            
            #line 21 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                   Write(Html.Raw(Resources.Labels.Custom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 22 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                 Write(Html.Raw(Resources.Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 23 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
               Write(Html.Raw(Resources.Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ProjectName\": \"");

            
            #line 24 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                      Write(Html.Raw(Resources.Labels.ProjectName));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"modernEditor compact v-cawiConnections\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 30 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                 Write(Resources.Pages.Project_Diagnostics_CAWIConnectionsLogs);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-cawiConnections-table\"");

WriteLiteral("></div>\r\n");

WriteLiteral("            ");

            
            #line 34 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
       Write(Html.Hidden("WebSpaceId", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 37 "..\..\Areas\Settings\Views\MultiMode\CAWIConnectionsLogs.cshtml"
                                                                              Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
