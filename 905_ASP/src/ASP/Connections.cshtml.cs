/*
 * Renders the connections page of the Settings diagnostics area and is typed to dynamic, never
 * reading Model. Execute registers a scripts section that loads the diagnostics bundle. It then
 * writes into the body a resources object mapping column keys such as SurveyName and IpAddress to
 * localized labels, followed by the header partial and an empty connections container. Unlike the
 * two log pages, it sets no Layout and writes no toolbar.
 */
namespace ASP
{
    using A4Survey.Areas.Settings.Models;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Diagnostics/Connections.cshtml")]
    public class _Page_Areas_Settings_Views_Diagnostics_Connections_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Settings_Views_Diagnostics_Connections_cshtml()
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
// The delegate is stored under the name scripts and runs only when a layout renders that section.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 4 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
Write(Scripts.Render("~/bundles/settings/diagnostics"));

#line default
#line hidden

WriteLiteral("\r\n");

});

// This script block is written as part of the page body rather than inside the scripts section.
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var resources = {\r\n        \"SurveyNa" +
"me\": \"");

            
            #line 7 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
           // The SurveyName key takes its text from the SurveyNameGrid label, so the key and the
           // resource name differ; the label is written raw, without HTML encoding.
           Write(Html.Raw(Resources.Labels.SurveyNameGrid));

#line default
#line hidden

WriteLiteral("\",\r\n        \"IpAddress\": \"");

            
            #line 8 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
             Write(Html.Raw(Resources.Labels.IpAddress));

#line default
#line hidden

WriteLiteral("\",\r\n        \"SessionDuration\": \"");

            
            #line 9 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
                  Write(Html.Raw(Resources.Labels.SessionDuration));

#line default
#line hidden

WriteLiteral("\",\r\n        \"CaseId\": \"");

            
            #line 10 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
              Write(Html.Raw(Resources.Labels.CaseId));

#line default
#line hidden

WriteLiteral("\",\r\n        \"CurrentQuestion\": \"");

            
            #line 11 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
                       Write(Html.Raw(Resources.Labels.CurrentQuestion));

#line default
#line hidden

WriteLiteral("\",\r\n        \"LoginDateTime\": \"");

            
            #line 12 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
                      Write(Html.Raw(Resources.Labels.LoginDateTime));

#line default
#line hidden

WriteLiteral("\",\r\n        \"LastRequest\": \"");

            
            #line 13 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
                    Write(Html.Raw(Resources.Labels.LastRequest));

#line default
#line hidden

WriteLiteral("\",\r\n        \"SearchOnlineConnections\": \"");

            
            #line 14 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
                              // SearchOnlineConnections is the last entry, so it closes the object
                              // without a trailing comma.
                              Write(Html.Raw(Resources.Labels.SearchOnlineConnections));

#line default
#line hidden

WriteLiteral("\"\r\n    };\r\n</script>\r\n\r\n<div class=\"v-connections\">\r\n    <div id=\"main-header\">\r" +
"\n");

WriteLiteral("        ");

            
            #line 19 "..\..\Areas\Settings\Views\Diagnostics\Connections.cshtml"
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden

// The class writes nothing into v-connectionsTable, and this container uses a v- prefix where the
// log pages use h- for their tables.
WriteLiteral("\r\n    </div>\r\n    <div class=\"main-content clear-fix\">\r\n        <div class=\"v-connectionsTable\"></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
