/*
 * Renders the CAPI synchronization history page. Execute first writes a "scripts" section: the
 * diagnostics bundle, two script objects of localized text, and details for the CAPIAction and
 * CAPIStatus enums. It then writes the page body: a hidden module marker, the shared main header,
 * a toolbar drop-down with Clear All and Export, and an empty table container. WriteLiteral writes
 * text as is, while Write HTML-encodes plain strings but writes IHtmlString values unchanged. The
 * section body is not written in place; it runs when the layout renders the "scripts" section, so
 * its script lands wherever the layout puts it.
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
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API.MultiMode;
    using Evsano.API.Projects;
    
    /// <summary>
    /// Razor view page with a dynamic model. Nothing in Execute reads Model, so any model object
    /// passed to the view is accepted and ignored.
    /// </summary>
    public class _Page_Areas_Project_Views_Diagnostics_CAPISyncHistory_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Project_Views_Diagnostics_CAPISyncHistory_cshtml()
        {
        }
        /// <summary>
        /// Typed access to the running HttpApplication. The explicit cast throws
        /// InvalidCastException if Context.ApplicationInstance is not a global_asax, and nothing in
        /// Execute reads this property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page to the response in source order. The only exception is the scripts
        /// section, whose lambda DefineSection stores and the layout invokes later.
        /// </summary>
        public override void Execute()
        {
            
            #line 10 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
  

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 17 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
  
    // Registers the "scripts" section. If the layout never renders a section with this name,
    // ASP.NET MVC throws at the end of the request because a defined section went unrendered, so
    // the layout and this name must stay in step.
    DefineSection("scripts", () => {

    
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 19 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
// Scripts.Render returns an IHtmlString, so Write does not encode the bundle's tags. The bundle
// comes before the inline script below, so bundle code that runs as soon as it loads cannot yet
// see resources or confirmDeleteSynchHistoryResources; only code that runs later can.
Write(Scripts.Render("~/bundles/project/diagnostics"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"StartDate\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                      // Each label is wrapped in Html.Raw so Write puts it into the JavaScript
                      // string literal without HTML encoding; a label such as "From & To" appears
                      // as typed rather than as "From &amp; To". The key written before each value
                      // is the property name under which script reads that label from resources.
                      Write(Html.Raw(Resources.Labels.StartDate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ProjectName\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                         Write(Html.Raw(Resources.Labels.ProjectName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Interviewer\": \"");

            
            #line 24 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                        Write(Html.Raw(Resources.Labels.Interviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Workstation\": \"");

            
            #line 25 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                        Write(Html.Raw(Resources.Labels.Workstation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CaseID\": \"");

            
            #line 26 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                   Write(Html.Raw(Resources.Labels.CaseId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CaseResult\": \"");

            
            #line 27 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                      Write(Html.Raw(Resources.Labels.CaseResult));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");

            
            #line 28 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                       Write(Html.Raw(Resources.Labels.Completed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 29 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                    Write(Html.Raw(Resources.Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Comments\": \"");

            
            #line 30 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                      Write(Html.Raw(Resources.Labels.Comments));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Today\": \"");

            
            #line 31 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                   Write(Html.Raw(Resources.Labels.Today));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisWeek\": \"");

            
            #line 32 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                     Write(Html.Raw(Resources.Labels.ThisWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisMonth\": \"");

            
            #line 33 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                      Write(Html.Raw(Resources.Labels.ThisMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Custom\": \"");

            
            #line 34 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                    Write(Html.Raw(Resources.Labels.Custom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 35 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                  Write(Html.Raw(Resources.Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 36 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                Write(Html.Raw(Resources.Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Action\": \"");

            
            #line 37 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                    Write(Html.Raw(Resources.Labels.Action));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewDetail\": \"");

            
            #line 38 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                       Write(Html.Raw(Resources.Labels.ViewDetail));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllHistories\": \"");

            
            #line 39 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                          Write(Html.Raw(Resources.Labels.AllHistories));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchHistories\": \"");

            
            #line 40 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                           Write(Html.Raw(Resources.Labels.SearchHistories));

            
            #line default
            #line hidden
// Closes the resources object and opens a second object holding the texts for the clear-history
// confirmation. The two string literals are joined into a single constant string.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteSynchHistoryResources = {\r\n            " +
"\"Title\": \"");

            
            #line 44 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                    // Unlike the labels above, the title, message and confirm text go through
                    // plain Write and are HTML-encoded, so an "&" in the title reaches script as
                    // "&amp;".
                    Write(Resources.Titles.ClearCAPIRespondentSynchronizationHistory);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 45 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                     Write(Resources.BlockTexts.ClearCAPIRespondentSynchronizationHistory);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 46 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
                          Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

            
            #line 50 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
// One call per enum type, CAPIAction first and then CAPIStatus. Both sit inside the scripts
// section, so their output follows the bundle and the two resource objects.
Write(Html.RenderJavascriptEnumDetails<CAPIAction>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 51 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
Write(Html.RenderJavascriptEnumDetails<CAPIStatus>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 52 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
    }
                );

#line default
#line hidden
// The page body starts here, after the section registration. Unlike the section, this markup is
// written in place, and the layout puts it where it renders the body.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-capiSyncHistory\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 55 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
// Module marker for this page. Its value is the CAPI enum member's string form, written
// to a hidden input named PageModuleEnabled.
Write(Html.Hidden("PageModuleEnabled", ModuleEnabled.CAPI));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 57 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 59 "..\..\Areas\Project\Views\Diagnostics\CAPISyncHistory.cshtml"
       // The drop-down gets two options, Clear All and Export. The anonymous objects become HTML
       // attributes, with @class used because class is a C# keyword. Besides the label text, the
       // h-clear and h-exportExcel classes are the only thing in this markup that tells the two
       // options apart.
       Write(Html.RenderButtonDropDown(options: new[] {new ButtonDropDownOptionModel(Resources.Labels.ClearAll, 
					new {@class = "h-clear"}),

					new ButtonDropDownOptionModel(Resources.Labels.Export,
					new {@class = "h-exportExcel button-exportexcel"})},
                style: "button-group-actions"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-capiSyncHistory-table\"");

// The table container is written empty and this class adds no rows to it. These closing tags end
// the container, main-content and the outer v-capiSyncHistory div.
WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
