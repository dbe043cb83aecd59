/*
 * Renders a project's callback-assignments page as HTML from a CallbackAssignmentsModel and static
 * localized resource strings. Execute registers a "scripts" section, then writes the page body.
 * The section loads a script bundle, declares global JavaScript objects of labels and dialog
 * texts, and emits details of three enums. The body holds a header with an action toolbar, a
 * collapsible case-filter panel whose editor comes from a child action, and an empty container for
 * the assignments table. The global variable names and the CSS classes on the body's elements are
 * the only links to client code, because nothing in this class attaches behavior to them.
 */
namespace ASP {
using System;
using System.Data.SqlClient;
using System.Net.Http;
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
using System.Web.WebPages.Html;
using ASP;
using A4Survey;
using A4Survey.Areas.Project.Models;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.Resources;
using A4Survey.Controllers;
using A4Survey.Helpers;
using A4Survey.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#line 1 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
using A4Survey.Helpers;

#line 2 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
using Evsano.API.Projects;

#line default
#line hidden
#line 3 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
using Evsano.API.Enums;

#line default
#line hidden
using System.Web.Optimization;

#line 4 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
using A4Survey.Controllers;

#line default
#line hidden
#line 5 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"

#line default
#line hidden

#line 6 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
using A4Survey.Areas.Project.Models;

#line default
#line hidden
using Evsano.API;

#line 7 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
using Evsano.Resources;

#line default
#line hidden

/// <summary>
/// Strongly typed view over CallbackAssignmentsModel. Model must be non-null when Execute runs,
/// because the body reads Model.ProjectId and Model.CaseFilter.Summary directly.
/// </summary>
public class _Page_Areas_Project_Views_CallBacks_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.CallbackAssignmentsModel> {
public _Page_Areas_Project_Views_CallBacks_Index_cshtml() {
}
/// <summary>
/// Casts the running HTTP application object to global_asax, so the getter throws
/// InvalidCastException if the application object is of any other type.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(Context.ApplicationInstance));
	}
}
/// <summary>
/// Writes the page in document order. The lambda passed to DefineSection does not run here; MVC
/// stores it and runs it only when the layout renders the "scripts" section, so its output lands
/// wherever the layout places that call.
/// </summary>
public override void Execute() {
WriteLiteral("\r\n");

DefineSection("scripts", 
#line 8 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
           () => {

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("    ");

#line 10 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
// Scripts.Render writes script tags for this bundle path: the separate files when bundling
// optimizations are off, or one bundled file when they are on.
Write(Scripts.Render("~/bundles/project/callbacks/assignments"));

#line default
#line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Each value is a resource label written with Html.Raw between literal double quotes, so the label
// text goes into the JavaScript string literal exactly as stored. The keys are the names client
// script looks up, so renaming a key means changing every reader of this object.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

#line 12 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
              Write(Html.Raw(Resources.Labels.CaseId));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Phone\": \"");

#line 13 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Phone));

#line default
#line hidden
WriteLiteral("\",\r\n            \"BelongingTo\": \"");

#line 14 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.BelongingTo));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CaseResult\": \"");

#line 15 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.CaseResult));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Strata\": \"");

#line 16 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Strata));

#line default
#line hidden
WriteLiteral("\",\r\n            \"LastCall\": \"");

#line 17 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.LastCall));

#line default
#line hidden
WriteLiteral("\",\r\n            \"NbCalls\": \"");

#line 18 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.NbCalls));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Priority\": \"");

#line 19 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Priority));

#line default
#line hidden
WriteLiteral("\",\r\n            \"DialingMode\": \"");

#line 20 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.DialingMode));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Reset\": \"");

#line 21 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Reset));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CallBack\": \"");

#line 22 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Callback));

#line default
#line hidden
WriteLiteral("\",\r\n            \"TimeSlot\": \"");

#line 23 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.TimeSlot));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Active\": \"");

#line 24 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Active));

#line default
#line hidden
WriteLiteral("\",\r\n            \"EditProperties\": \"");

#line 25 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.EditProperties));

#line default
#line hidden
WriteLiteral("\",\r\n            \"EditResponses\": \"");

#line 26 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.EditResponses));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ExportResponses\": \"");

#line 27 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.ExportResponses));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ViewActivityHistory\": \"");

#line 28 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                            Write(Html.Raw(Resources.Labels.ViewActivityHistory));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ViewQuotaStatus\": \"");

#line 29 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ViewQuotaStatus));

#line default
#line hidden
WriteLiteral("\",\r\n            \"SelectVariables\": \"");

#line 30 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.SelectVariables));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ViewFiles\": \"");

#line 31 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.ViewFiles));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ModifySelected\": \"");

#line 32 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ModifySelected));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Modify\": \"");

#line 33 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Modify));

#line default
#line hidden
WriteLiteral("\",\r\n            \"DeleteRespondents\": \"");

#line 34 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                           // The key is plural but the value comes from the singular
                           // DeleteRespondent label.
                           Write(Html.Raw(Resources.Labels.DeleteRespondent));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ProjectId\": \"");

#line 35 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                   // ProjectId and the Project key below both take Resources.Labels.Project, so
                   // both keys carry the same text.
                   Write(Html.Raw(Resources.Labels.Project));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Project\": \"");

#line 36 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Project));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CyclePhoneNumber\": \"");

#line 37 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                           Write(Html.Raw(Resources.Labels.CyclePhoneNumber));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Enabled\": \"");

#line 38 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Enabled));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Disabled\": \"");

#line 39 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Disabled));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Inactive\": \"");

#line 40 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Inactive));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ModifyCases\": \"");

#line 41 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.ModifyCases));

#line default
#line hidden
WriteLiteral("\",\r\n            \"SearchCases\": \"");

#line 42 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.SearchCases));

#line default
#line hidden
// From here on the dialog texts go through Write instead of Html.Raw, so MVC HTML-encodes them
// before they enter the JavaScript string. Each object pairs a Title with a Message for one
// confirmation or result dialog.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmOverwriteCaseFilterResources = {\r\n         " +
"   \"Title\": \"");

#line 46 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
              Write(Resources.Titles.OverwriteCaseFilter);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 47 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Resources.BlockTexts.OverwriteCaseFilter);

#line default
#line hidden
WriteLiteral("\",\r\n        };\r\n\r\n        var confirmDeleteCaseFilterResources = {\r\n       " +
"     \"Title\": \"");

#line 51 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
              Write(Resources.Titles.DeleteCaseFilter);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 52 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Resources.BlockTexts.DeleteCaseFilter);

#line default
#line hidden
// The delete-filter object is the only one with extra keys: a confirm-button caption and a
// checkbox text, on top of Title and Message.
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 53 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                      Write(Resources.Labels.Delete);

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 54 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                     Write(Resources.InlineTexts.DeleteCaseFilter);

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmTestCaseFilterResources = {\r\n            " +
"\"Title\": \"");

#line 58 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
              Write(Resources.Titles.TestFilter);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 59 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Resources.BlockTexts.TestFilterMessage);

#line default
#line hidden
WriteLiteral("\",\r\n        };\r\n\r\n        var NbrOfRecordAssignedResources = {\r\n        " +
"    \"Title\": \"");

#line 63 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
              // Title and message for the dialog that reports how many records were assigned; the
              // message text is written as stored, and nothing here fills in a count.
              Write(Resources.Titles.Results);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

#line 64 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                Write(Resources.BlockTexts.NbrOfRecordAssigned);

#line default
#line hidden
WriteLiteral("\",\r\n        };\r\n    </script> \r\n");

WriteLiteral("    ");

#line 66 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
// Each of these three helper calls passes an enum type and a one-member array. The DialingModeEnum
// and QuotaStatus calls also pass true. Their output is written at the end of the scripts section,
// after the resource objects.
Write(Html.RenderJavascriptEnumDetails<TimeSlotModeEnum>(new[] { TimeSlotModeEnum.All }));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 67 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
Write(Html.RenderJavascriptEnumDetails<DialingModeEnum>(new[] { DialingModeEnum.All }, true));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 68 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
Write(Html.RenderJavascriptEnumDetails<QuotaStatus>(new[] { QuotaStatus.Open }, true));

#line default
#line hidden
WriteLiteral("\r\n");

});

// The root div carries the v-callbacks-assignments class, and every element below sits inside it.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-callbacks-assignments\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 72 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
   // Html.Partial without a model argument hands this view's own model and ViewData to
   // _MainHeader.
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 74 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
       // Builds the toolbar dropdown with three options: History, a middle option built from two
       // true flags, and Export. The h-callbackAssignmentHistory and h-exportRespondents classes
       // are the only way an option can be tied to a handler, since no handler is attached here.
       Write(Html.RenderButtonDropDown(new [] {
                new ButtonDropDownOptionModel(Resources.Labels.History, new { @class = "h-callbackAssignmentHistory" }),
                new ButtonDropDownOptionModel(true, true),
                new ButtonDropDownOptionModel(Resources.Labels.Export, new { @class = "h-exportRespondents button-export" })
            }, containerClasses: "button-group-actions"));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"case-filter-container section-box collapsible\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"section-header\"");

WriteLiteral(">\r\n                <span");

// Together with the display:none on the content below, the right-pointing caret marks the panel as
// collapsed on first load. Nothing in this view changes either one.
WriteLiteral(" class=\"fa fa-caret-right expand-collapse\"");

WriteLiteral("></span>");

#line 82 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                                                Write(Resources.Labels.CaseFilter);

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"section-content callbackcasefilter\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n");

#line 84 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
    // RenderAction runs the _CaseFilter action of the CaseFilters controller as a child request
    // and writes its output straight into the response at this point. The route values give the
    // project type, project id, callback flag and filter type. The current filter travels as one
    // JSON string from JsonConvert.SerializeObject, which gives the text "null" for a null filter.
    Html.RenderAction("_CaseFilter", "CaseFilters", new { ProjectType = "Project", ProjectId = Model.ProjectId, IsCallBackFilter = true, Value = JsonConvert.SerializeObject(Model.CaseFilter), FilterType = CaseFilterTypeEnum.Callback });

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"section-footer clearfix\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"title v-caseFilterSummary\"");

WriteLiteral(">");

#line 87 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                                                                      // The filter summary is inserted as raw HTML. Unlike
                                                                      // the serialization above, this line throws
                                                                      // NullReferenceException if Model.CaseFilter is
                                                                      // null.
                                                                      Write(Html.Raw(Model.CaseFilter.Summary));

#line default
#line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" style=\"text-align: center\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"link-button v-createFilterMessage\"");

WriteLiteral(">");

#line 89 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                                                                                                 // A centered link-style message that stays visible,
                                                                                                 // while the clear and apply buttons below start
                                                                                                 // hidden.
                                                                                                 Write(Resources.InlineTexts.CreateFilterMessage);

#line default
#line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"buttons\"");

// The Clear and Apply buttons start hidden. Only their h-clearFilter and h-applyFilter classes tie
// them to client code that shows them or acts on clicks.
WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"link-button h-clearFilter\"");

WriteLiteral(">");

#line 91 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                                                                Write(Resources.Labels.ClearFilter);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"button primary h-applyFilter\"");

WriteLiteral(">");

#line 92 "C:\Acuity 4\Co\A4Survey\Areas\Project\Views\CallBacks\Index.cshtml"
                                                                        Write(Resources.Labels.ApplyFilter);

#line default
#line hidden
WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n       " +
" <div");

// The assignments table container is written empty; this view puts no rows in it, so any table
// content must come from client script using the h-assignments-table class.
WriteLiteral(" class=\"h-assignments-table\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>");

}
}
}
