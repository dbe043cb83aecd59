/*
 * Renders the request log page of the Settings diagnostics area, typed to DiagnosticsModel.
 * Execute sets the shared layout and defines a scripts section. That section loads the diagnostics
 * bundle, declares two JavaScript objects (column labels and the text for a clear-logs
 * confirmation), and writes the LogLevelType enum details. The body holds the header partial and
 * an Actions dropdown, then an empty table container. The dropdown always lists Export, but lists
 * Clear All and a divider only when Model.CanClearDiagnostics is true, which makes this the only
 * one of the three pages whose output depends on the model.
 */
namespace ASP
{
    using A4Survey.Areas.Settings.Models;
    using A4Survey.Helpers;
    using Evsano.API.Admin;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Diagnostics/RequestLogs.cshtml")]
    public class _Page_Areas_Settings_Views_Diagnostics_RequestLogs_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.DiagnosticsModel>
    {
        public _Page_Areas_Settings_Views_Diagnostics_RequestLogs_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HTTP application to global_asax, throwing InvalidCastException if it
        /// is another type; Execute never uses it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
  
    // The layout is applied after Execute finishes, so this page's output becomes the layout body.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden

// Everything written inside this delegate is deferred until the layout renders the scripts
// section.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 5 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
Write(Scripts.Render("~/bundles/settings/diagnostics"));

#line default
#line hidden

// Column keys are fixed strings and each value is a localized label written raw with Html.Raw, so
// its text appears unencoded inside the JavaScript string.
WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            \"Id" +
"\": \"");

            
            #line 9 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
             Write(Html.Raw(Resources.Labels.Id));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Url\": \"");

            
            #line 10 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                Write(Html.Raw(Resources.Labels.Url));

#line default
#line hidden

WriteLiteral("\",\r\n            \"StartDate\": \"");

            
            #line 11 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                     Write(Html.Raw(Resources.Labels.StartDate));

#line default
#line hidden

WriteLiteral("\",\r\n            \"EndDate\": \"");

            
            #line 12 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                   Write(Html.Raw(Resources.Labels.EndDate));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Duration\": \"");

            
            #line 13 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                     Write(Html.Raw(Resources.Labels.Duration));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Application\": \"");

            
            #line 14 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                        Write(Html.Raw(Resources.Labels.Application));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Server\": \"");

            
            #line 15 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                  Write(Html.Raw(Resources.Labels.Server));

#line default
#line hidden

WriteLiteral("\",\r\n            \"ClientIp\": \"");

            
            #line 16 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                    // ClientIp reuses the IpAddress label and ClientBrowser uses DeviceBrowser, so
                    // these keys do not match their resource names.
                    Write(Html.Raw(Resources.Labels.IpAddress));

#line default
#line hidden

WriteLiteral("\",\r\n            \"ClientBrowser\": \"");

            
            #line 17 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                         Write(Html.Raw(Resources.Labels.DeviceBrowser));

#line default
#line hidden

WriteLiteral("\",\r\n            \"SearchRequestLogs\": \"");

            
            #line 18 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                              Write(Html.Raw(Resources.Labels.SearchRequestLogs));

#line default
#line hidden

// The second object, confirmClearLogsResources, holds the title, message and button captions for
// confirming a clear of the logs.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmClearLogsResources = {\r\n            \"Title" +
"\": \"");

            
            #line 22 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
             // These four values go through plain Write, which HTML-encodes them, unlike the
             // Html.Raw calls in the first object; a label containing an ampersand would therefore
             // appear as &amp; inside the string.
             Write(Resources.Titles.ClearLogs);

#line default
#line hidden

WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 23 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
               Write(Resources.BlockTexts.ClearLogs);

#line default
#line hidden

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 24 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                   Write(Resources.Labels.Confirm);

#line default
#line hidden

WriteLiteral("\",\r\n            \"CancelButton\": \"");

            
            #line 25 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                  Write(Resources.Labels.Cancel);

#line default
#line hidden

WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

// The enum details are written with true as the second argument, where the audit log page passes
// false.
WriteLiteral("    ");

            
            #line 29 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
// Another version left its Critical level out of the list; this version's LogLevelType has none, so all its levels go.
Write(Html.RenderJavascriptEnumDetails<LogLevelType>(null, true));

#line default
#line hidden

WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div class=\"v-requestLogs\">\r\n    <div id=\"main-header\">\r\n");

WriteLiteral("        ");

            
            #line 34 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden

WriteLiteral("\r\n        <div class=\"toolbar\">\r\n            <div class=\"button-group dropdown-co" +
"ntainer button-group-actions\">\r\n                <div class=\"button dropdown-tog" +
"gle\">");

            
            #line 37 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                                            Write(Resources.Labels.Actions);

#line default
#line hidden

WriteLiteral("<span class=\"icon-right fa fa-caret-down\"></span></div>\r\n                <ul cla" +
"ss=\"dropdown-menu\">\r\n");

            
            #line 39 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                        
            
            #line default
#line hidden
            
            #line 39 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                         // Model is read here, so a null model throws a NullReferenceException. If
                         // CanClearDiagnostics is true, the menu is Clear All, a divider, then
                         // Export; if false, it holds only Export.
                         if (Model.CanClearDiagnostics)
                        {
                    
            
            #line default
#line hidden

// The h-clearLogs item gets href #, so it does not navigate on its own.
WriteLiteral("                        <li class=\"h-clearLogs\"><a href=\"#\">");

            
            #line 41 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                                                        Write(Resources.Labels.ClearAll);

#line default
#line hidden

WriteLiteral("</a></li> \r\n");

// The divider is written inside the condition, so it appears only when there is a Clear All item
// above it.
WriteLiteral("                        <li class=\"divider\"></li>\r\n");

            
            #line 43 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                        }
                    
            
            #line default
#line hidden

// Export sits outside the condition and is written for every model.
WriteLiteral("                    <li class=\"h-exportLogs button-export\"><a href=\"#\">");

            
            #line 45 "..\..\Areas\Settings\Views\Diagnostics\RequestLogs.cshtml"
                                                        Write(Resources.Labels.Export);

#line default
#line hidden

// The class writes no rows into h-requestLogsTable, leaving it empty in the server output.
WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n    </d" +
"iv>\r\n    <div class=\"main-content clear-fix\">\r\n        <div class=\"h-requestLog" +
"sTable\"></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
