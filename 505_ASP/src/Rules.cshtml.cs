/*
 * Renders the callback-rules page of a project: a body holding a header, a toolbar and an empty
 * table container, plus a "scripts" section that loads a script bundle and declares global
 * JavaScript objects of localized strings and enum details. Execute writes the body in source
 * order, while the section body is only captured by DefineSection and is written when the layout
 * renders that section. The localized text comes from the Labels, Titles, BlockTexts and
 * InlineTexts resource classes. The h- prefixed CSS classes and the ids in the markup are the
 * hooks that let client code find the page's elements.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.UI;
using A4Survey;
using A4Survey.Areas.Project.Models;
using A4Survey.Helpers;
using A4Survey.Models;
using Evsano.API.Projects;
using Newtonsoft.Json;
using Resources;

#pragma warning disable 1591

namespace ASP
{
    public class _Page_Areas_Project_Views_CallBacks_Rules_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.RuleModel>
    {
        /// <summary>
        /// Takes no arguments and does nothing beyond constructing the WebViewPage base.
        /// </summary>
        public _Page_Areas_Project_Views_CallBacks_Rules_cshtml()
        {
        }
        /// <summary>
        /// Casts the current HttpContext's application object to global_asax; the explicit cast
        /// throws InvalidCastException if the running application object is of another type.
        /// Execute does not call it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page in one pass: WriteLiteral emits markup unchanged, while Write
        /// HTML-encodes its argument unless it is an IHtmlString, such as the results of Html.Raw,
        /// Scripts.Render and Html.Partial, which are written as they are.
        /// </summary>
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
  

WriteLiteral("\r\n");

// The lambda is stored here, not run; the layout's RenderSection("scripts") call invokes it, so
// its output lands wherever the layout places that section rather than at this point in the page.
DefineSection("scripts", () => {

WriteLiteral("\r\n    ");

            
            #line 6 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
// Scripts.Render emits the script tags for this bundle, and they come before the inline script
// below, so the global objects declared there do not exist yet while the bundle's scripts first
// execute.
Write(Scripts.Render("~/bundles/project/callbacks/rules"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens the resources object. Each entry is a quoted key followed by a quoted value filled by the
// next Write. The closing quote and comma of one entry sit in the literal that opens the next key.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 9 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
              // Html.Raw skips HTML encoding, so the label text is placed inside the JavaScript
              // string exactly as it is stored in the resource.
              Write(Html.Raw(Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Callback\": \"");

            
            #line 10 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                 Write(Html.Raw(Labels.Callback));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Result\": \"");

            
            #line 11 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                Write(Html.Raw(Labels.Result));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Frequency\": \"");

            
            #line 12 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                    Write(Html.Raw(Labels.Frequency));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Consecutive\": \"");

            
            #line 13 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                     Write(Html.Raw(Labels.Consecutive));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Interviewer\": \"");

            
            #line 14 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                     Write(Html.Raw(Labels.Interviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delay\": \"");

            
            #line 15 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                Write(Html.Raw(Labels.Delay));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unit\": \"");

            
            #line 16 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
               Write(Html.Raw(Labels.Unit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PriorityAction\": \"");

            
            #line 17 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                   Write(Html.Raw(Labels.PriorityAction));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Priority\": \"");

            
            #line 18 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                  Write(Html.Raw(Labels.Priority));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DialingMode\": \"");

            
            #line 19 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                     Write(Html.Raw(Labels.DialingMode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Counter\": \"");

            
            #line 20 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                 Write(Html.Raw(Labels.Counter));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SynchResult\": \"");

            
            #line 21 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                    Write(Html.Raw(Labels.SynchResult));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LiftStratumRestriction\": \"");

            
            #line 22 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                             Write(Html.Raw(Labels.LiftStratumRestriction));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UploadToA4S\": \"");

            
            #line 23 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                     Write(Html.Raw(Labels.UploadToA4S));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PhoneCyclingBehavior\": \"");

            
            #line 24 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                             Write(Html.Raw(Labels.PhoneCyclingBehavior));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 25 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                Write(Html.Raw(Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 26 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                    Write(Html.Raw(Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CopyCallbackRulesFrom\": \"");

            
            #line 27 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                             // This key takes its text from Titles rather than Labels; the same
                             // title is written again below as the Title of
                             // confirmCopyRulesResources, there without Html.Raw.
                             Write(Html.Raw(Titles.CopyCallbackRulesFrom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchRules\": \"");

            
            #line 28 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                       Write(Html.Raw(Labels.SearchRules));

            
            #line default
            #line hidden
// Closes resources with no trailing comma after SearchRules and opens the delete-confirmation
// strings. The two concatenated constants form a single string. The key is spelled PlurialName,
// and any script reading it must use that exact spelling.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteRulesResources = {\r\n            \"SingularNa" +
"me\": \"");

            
            #line 32 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                  Write(Html.Raw(Labels.CallbackRule));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PlurialName\": \"");

            
            #line 33 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                  Write(Html.Raw(Labels.CallbackRules));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxTextDynamic\": \"");

            
            #line 34 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                      Write(Html.Raw(InlineTexts.DeleteCallbackRulesConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmCopyRulesResources = {\r\n            \"Title\": " +
"\"");

            
            #line 38 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
               // Unlike the entries above, these three values go through plain Write, so
               // characters such as < or & in the resource text are HTML-encoded before they reach
               // the script.
               Write(Titles.CopyCallbackRulesFrom);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 39 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                 Write(BlockTexts.CopyCallbackRulesFrom);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 40 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                      Write(InlineTexts.CopyCallbackRulesConfirmation);

            
            #line default
            #line hidden
// Closes the third object and the script element, so the enum details that follow are written as
// separate output after the inline script, not inside it.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

            
            #line 43 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
// Each call renders the details of one enum type for client use. The five calls run in this order,
// each on its own line indented by four spaces.
Write(EnumHelpers.RenderJavascriptEnumDetails<RulPriorityTypes>(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 44 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<RulUnits>(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 45 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<DialingModes>(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 46 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<SynchResults>(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 47 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<PhoneCyclingBehaviorType>(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

// The page body starts here, outside the section, so it is written at the point where the layout
// renders the view's body.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-callbacks-rules\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 51 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
   // Renders the shared _MainHeader partial inline at this point, inside the main-header div.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 53 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
       // Builds the actions drop-down from five options in this order: settings, a (true, true)
       // entry, copy rules, another (true, true) entry, and export. The CSS classes on the
       // labelled entries are the hooks that identify each action.
       Write(InputHelpers.RenderButtonDropDown(Html, new ButtonDropDownOptionModel[]
                {
                    new ButtonDropDownOptionModel(Labels.Settings, new { @class = "h-settings" }),
                    new ButtonDropDownOptionModel(true, true),
                    new ButtonDropDownOptionModel(InlineTexts.CopyRulesFrom, new { @class = "h-copyRules button-copyfrom" }),
                    new ButtonDropDownOptionModel(true, true),
                    new ButtonDropDownOptionModel(Labels.Export, new { @class = "h-exportRules button-export" })}, null, "button-group-actions"));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

// The New button is a plain div with button classes and no link or form, so any click behavior
// must be attached by script through the h-add-rules class.
WriteLiteral(" class=\"button important h-add-rules button-new\"");

WriteLiteral(">");

            
            #line 58 "..\..\Areas\Project\Views\CallBacks\Rules.cshtml"
                                                                       Write(Labels.New);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-rules-table\"");

// The rules table container is written empty, and nothing in this view fills h-rules-table. The
// final literal closes the v-tableContainer, main-content and v-callbacks-rules wrappers.
WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
