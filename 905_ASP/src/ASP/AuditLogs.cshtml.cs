/*
 * Renders the audit log page of the Settings diagnostics area at the virtual path named in the
 * attribute. The class is typed to DiagnosticsModel, though Execute never reads Model. Execute
 * sets the shared layout and registers a scripts section that loads the diagnostics bundle,
 * declares a JavaScript resources object mapping fixed column keys to localized labels, and writes
 * the AuditLogAction enum details. It then writes the body: the shared header partial, an Actions
 * dropdown whose only item is Export, and an empty table container.
 */
namespace ASP
{
    using A4Survey.Areas.Settings.Models;
    using A4Survey.Helpers;
    using Evsano.API.Settings;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Diagnostics/AuditLogs.cshtml")]
    public class _Page_Areas_Settings_Views_Diagnostics_AuditLogs_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.DiagnosticsModel>
    {
        public _Page_Areas_Settings_Views_Diagnostics_AuditLogs_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HTTP application to global_asax; if that object is of another type the
        /// cast throws InvalidCastException. Execute never reads this property.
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

            
            #line 3 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
  
    // Assigning Layout makes this page's output the body of the shared layout instead of a whole
    // document; the layout is applied after Execute finishes, so this assignment can sit before or
    // after the writes below.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden

// DefineSection only stores this delegate under the name scripts, and its writes run when the
// layout renders that section, not here. Defining the same section name twice on one page throws.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
Write(Scripts.Render("~/bundles/settings/diagnostics"));

#line default
#line hidden

// Each key in the resources object is a fixed string and each value is one localized label; for
// example, key Id receives the text of Resources.Labels.Id.
WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            \"Id" +
"\": \"");

            
            #line 11 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
             // Html.Raw skips HTML encoding, so each label lands inside the double-quoted
             // JavaScript string exactly as the resource stores it.
             Write(Html.Raw(Resources.Labels.Id));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Date\": \"");

            
            #line 12 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                Write(Html.Raw(Resources.Labels.Date));

#line default
#line hidden

WriteLiteral("\",\r\n            \"UserId\": \"");

            
            #line 13 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                  Write(Html.Raw(Resources.Labels.UserId));

#line default
#line hidden

WriteLiteral("\",\r\n            \"UserName\": \"");

            
            #line 14 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                    Write(Html.Raw(Resources.Labels.UserName));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Action\": \"");

            
            #line 15 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                  Write(Html.Raw(Resources.Labels.Action));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Area\": \"");

            
            #line 16 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                Write(Html.Raw(Resources.Labels.Area));

#line default
#line hidden

WriteLiteral("\",\r\n            \"RecordId\": \"");

            
            #line 17 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                    Write(Html.Raw(Resources.Labels.RecordId));

#line default
#line hidden

WriteLiteral("\",\r\n            \"Property\": \"");

            
            #line 18 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                    Write(Html.Raw(Resources.Labels.Property));

#line default
#line hidden

WriteLiteral("\",\r\n            \"PreviousValue\": \"");

            
            #line 19 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                        Write(Html.Raw(Resources.Labels.PreviousValue));

#line default
#line hidden

WriteLiteral("\",\r\n            \"CurrentValue\": \"");

            
            #line 20 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                        Write(Html.Raw(Resources.Labels.CurrentValue));

#line default
#line hidden

// The last entry, CurrentValue, carries no trailing comma before the object closes.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

            
            #line 24 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
// Writes client-side details for the AuditLogAction enum with false as the second argument, where
// the request log page passes true for its LogLevelType.
Write(Html.RenderJavascriptEnumDetails<AuditLogAction>(null, false));

#line default
#line hidden

WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div class=\"v-auditLogs\">\r\n    <div id=\"main-header\">\r\n");

WriteLiteral("        ");

            
            #line 29 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
   // Html.Partial without a model argument hands the partial this page's current model and view
   // data.
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden

// The Export link's href is only #, so clicking it does not navigate on its own.
WriteLiteral("\r\n        <div class=\"toolbar\">\r\n            <div class=\"button-group dropdown-co" +
"ntainer button-group-actions\">\r\n                <div class=\"button dropdown-tog" +
"gle\">");

            
            #line 32 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                                            Write(Resources.Labels.Actions);

#line default
#line hidden

WriteLiteral("<span class=\"icon-right fa fa-caret-down\"></span></div>\r\n                <ul cla" +
"ss=\"dropdown-menu\">\r\n                    <li class=\"h-exportLogs button-export\"><a h" +
"ref=\"#\">");

            
            #line 34 "..\..\Areas\Settings\Views\Diagnostics\AuditLogs.cshtml"
                                                                     Write(Resources.Labels.Export);

#line default
#line hidden

// This class writes no rows into the h-auditLogsTable container, so it leaves the server empty.
WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n    </d" +
"iv>\r\n    <div class=\"main-content clear-fix\">\r\n        <div class=\"h-auditLogsTa" +
"ble\"></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
