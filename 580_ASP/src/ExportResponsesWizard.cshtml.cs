/*
 * Renders the localized script and style blocks for the export-responses wizard view, whose model
 * is an ExportationModel. WriteScriptsSection writes the analyze script bundle, then an inline
 * script. That script defines two page-global JavaScript values: a resources object that maps
 * fixed keys to localized labels and error messages, and extractFormat taken from the model.
 * WriteStylesSection writes the distribute stylesheet bundle. Both methods write straight into the
 * view's output through WriteLiteral and Write, so their markup lands at whatever point in the
 * response they are called.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    
    #line 1 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using A4Survey.Areas.Survey.Analyze.Models;
    
    #line default
    #line hidden
    using System.Data.Entity;

#line 2 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    
    #line default
    #line hidden
    using System;
    
    #line 3 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using System.Runtime.Remoting.Contexts;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using System.Web.Configuration;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Filters;
    
    #line 7 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 8 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    using System.Web.SessionState;
    
    #line 9 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    #line 10 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using Evsano.Data;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
    using Resources;
    
    #line default
    #line hidden

    public partial class _Page_Areas_Survey_Views_Analyze_ExportResponsesWizard_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Analyze.Models.ExportationModel>
    {
        public _Page_Areas_Survey_Views_Analyze_ExportResponsesWizard_cshtml()
        {
        }
        /// <summary>
        /// A direct cast is used, so reading this property throws InvalidCastException whenever the
        /// current application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
				return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Builds the block in three steps: the bundle tags, the resources object, then
        /// extractFormat. The bundle's script tags come first in the markup. Code in the bundle
        /// that runs immediately on load therefore cannot yet see resources or extractFormat. Only
        /// code that runs later, such as event handlers or ready callbacks, can read them.
        /// </summary>
        private void WriteScriptsSection() {
WriteLiteral("\r\n");

WriteLiteral("    ");

      
#line 20 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
// Scripts.Render emits one script tag per bundle file, or a single tag for the bundled output when
// optimizations are enabled. Its result is already HTML and is written as is.
Write(Scripts.Render("~/bundles/survey/analyze"));

      
#line default
#line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// Each entry below is a JavaScript string whose content is spliced between literal double quotes.
// Html.Raw skips HTML encoding, so apostrophes and accents arrive as plain characters. The text is
// also not JavaScript-escaped, so translations for these keys must not contain a double quote,
// backslash or line break, or the script will not parse.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

      
#line 23 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
              Write(Html.Raw(Resources.Labels.Id));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

      
#line 24 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                Write(Html.Raw(Resources.Labels.Name));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"VariableName\": \"");

      
#line 25 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                        Write(Html.Raw(Resources.Labels.VariableName));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"Text\": \"");

      
#line 26 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                Write(Html.Raw(Resources.Labels.Text));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"Type\": \"");

      
#line 27 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                Write(Html.Raw(Resources.Labels.Type));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"QuestionType\": \"");

      
#line 28 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                        Write(Html.Raw(Resources.Labels.QuestionType));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"Record\": \"");

      
#line 29 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                  Write(Html.Raw(Resources.Labels.Record));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"Column\": \"");

      
#line 30 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                  Write(Html.Raw(Resources.Labels.Column));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"CalculateAllPositions\": \"");

      
#line 31 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                                 Write(Html.Raw(Resources.Labels.CalculateAllPositions));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"CalculatePositions\": \"");

      
#line 32 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                               Write(Html.Raw(Resources.Labels.CalculatePositions));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"EditPositions\": \"");

      
#line 33 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                           Write(Html.Raw(Resources.Labels.EditPositions));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"ResetPositions\": \"");

      
#line 34 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                           Write(Html.Raw(Resources.Labels.ResetPositions));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

      
#line 35 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                Write(Html.Raw(Resources.Labels.Delete));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"MoveUp\": \"");

      
#line 36 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                Write(Html.Raw(Resources.Labels.MoveUp));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"MoveDown\": \"");

      
#line 37 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                  Write(Html.Raw(Resources.Labels.MoveDown));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"MoveTo\": \"");

      
#line 38 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                Write(Html.Raw(Resources.Labels.MoveTo));

      
#line default
#line hidden
// The JavaScript key and the resource name differ here: the key SelectVariable carries the
// VariableNameIsRequired message. Scripts look entries up by key, so renaming a key means changing
// every script that reads it, while the resource on the right can be swapped freely.
WriteLiteral("\",\r\n            \"SelectVariable\": \"");

      
#line 39 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                          Write(Html.Raw(Resources.ErrorMessages.VariableNameIsRequired));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"CalculationRequired\": \"");

      
#line 40 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                              Write(Html.Raw(Resources.ErrorMessages.TXTPositionCalculationRequired));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"FieldRequired\": \"");

      
#line 41 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                         Write(Html.Raw(Resources.ErrorMessages.FieldIsRequired));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"IsNotAInt\": \"");

      
#line 42 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                    // Likewise the key IsNotAInt is filled from LegacyParserErrorCode9; only the
                    // key is visible to scripts.
                    Write(Html.Raw(Resources.ErrorMessages.LegacyParserErrorCode9));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"CalculateAllOperationNotPossible\": \"");

      
#line 43 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                                         Write(Html.Raw(Resources.ErrorMessages.CalculateAllOperationNotPossible));

      
#line default
#line hidden
WriteLiteral("\",\r\n            \"CalculateAllPositionsRequired\": \"");

      
#line 44 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                                          // This entry is written with Write, not Html.Raw, so it
                                          // is HTML-encoded before being placed in the script
                                          // string. Entities such as &#39; would then appear
                                          // literally in the message.
                                          Write(Resources.ErrorMessages.CalculateAllPositionsRequired);

      
#line default
#line hidden
// The last entry has no trailing comma before the closing brace, so adding a key after it needs a
// comma inserted into this literal.
WriteLiteral("\"\r\n        };\r\n\r\n        var extractFormat = \"");

      
#line 47 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
                       // Write HTML-encodes the value's string form before it goes into the quoted
                       // JavaScript string. Characters such as an ampersand or angle bracket in
                       // the value would therefore reach the script as entities, not as plain
                       // characters.
                       Write(Model.ExtractFormat);

      
#line default
#line hidden
WriteLiteral("\";\r\n\r\n</script>\r\n");

}
/// <summary>
/// Writes the link tags for the distribute stylesheet bundle. The leading newline and four spaces
/// only shape the formatting of the generated HTML.
/// </summary>
private void WriteStylesSection() {

WriteLiteral("\r\n");

WriteLiteral("    ");

      
#line 3 "..\..\Areas\Survey\Views\Analyze\ExportResponsesWizard.cshtml"
Write(Styles.Render("~/Content/Style/Survey/Distribute/css"));

      
#line default
#line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
