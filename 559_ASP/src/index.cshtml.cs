/*
 * Renders the server statistics page. A "scripts" section holds the diagnostics bundle and a
 * script object of localized labels for the statistic columns, the statistics title and the
 * date-range choices. A body follows with the shared main header and an empty table container.
 * DefineSection stores the section lambda, which runs only when the layout renders "scripts",
 * while the body is written in place. Unlike the two diagnostics pages beside it, this page writes
 * no hidden PageModuleEnabled marker and no toolbar.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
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
    
    /// <summary>
    /// Razor view page typed on dynamic. Execute reads no model, so any model the controller
    /// supplies is ignored.
    /// </summary>
    public class _Page_Areas_Project_Views_Diagnostics_Index_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Project_Views_Diagnostics_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax and throws InvalidCastException for any
        /// other application type. Execute never reads this property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page in source order, apart from the scripts section, which DefineSection
        /// defers until the layout renders it.
        /// </summary>
        public override void Execute()
        {
            
            #line 7 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
  

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 14 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
  
    // A layout that never renders "scripts" makes ASP.NET MVC throw at the end of the request,
    // since this section is defined but would go unrendered.
    DefineSection("scripts", () => {

    
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 16 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
// The bundle tags precede the inline object, so bundle code run at load time finds no resources
// variable yet. Only code that runs after the inline script can read it.
Write(Scripts.Render("~/bundles/project/diagnostics"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"ServerName\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                       // Html.Raw keeps Write from HTML-encoding the label, so a label containing
                       // "<" or "&" goes into the JavaScript string literal as typed. Each key
                       // names the property script reads from resources.
                       Write(Html.Raw(Resources.Labels.ServerName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AvgResponseTime\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                            Write(Html.Raw(Resources.Labels.AvgResponseTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MaxResponseTime\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                            Write(Html.Raw(Resources.Labels.MaxResponseTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MaxConcurrentConnections\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                                     Write(Html.Raw(Resources.Labels.MaxConcurrentConnections));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RequestCount\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.RequestCount));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConnectionCount\": \"");

            
            #line 24 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                            Write(Html.Raw(Resources.Labels.ConnectionCount));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AbnormalDisconnectionCount\": \"");

            
            #line 25 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                                       Write(Html.Raw(Resources.Labels.AbnormalDisconnectionCount));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RejectedConnectionCount\": \"");

            
            #line 26 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                                     Write(Html.Raw(Resources.Labels.RejectedConnectionCount));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ErrorCount\": \"");

            
            #line 27 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.ErrorCount));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ServerStatistics\": \"");

            
            #line 28 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                              // This is the one entry taken from Resources.Titles rather than
                              // Resources.Labels. It is still passed raw, like the labels around
                              // it.
                              Write(Html.Raw(Resources.Titles.ServerStatistics));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Today\": \"");

            
            #line 29 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Today));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisWeek\": \"");

            
            #line 30 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.ThisWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisMonth\": \"");

            
            #line 31 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.ThisMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Custom\": \"");

            
            #line 32 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.Custom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 33 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 34 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                Write(Html.Raw(Resources.Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllStatistics\": \"");

            
            #line 35 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                           Write(Html.Raw(Resources.Labels.AllStatistics));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchStatistics\": \"");

            
            #line 36 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
                            Write(Html.Raw(Resources.Labels.SearchStatistics));

            
            #line default
            #line hidden
// Closes the resources object and the script tag. This page adds no confirmation object and no
// enum details.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 39 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
    });

#line default
#line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-serverStatistics\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 42 "..\..\Areas\Project\Views\Diagnostics\Index.cshtml"
   // The header holds only the shared _MainHeader partial; no toolbar is written after it.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-serverStatistics-table\"");

// The table container is written empty, and no code here fills it. These tags close the container,
// main-content and the v-serverStatistics wrapper.
WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
