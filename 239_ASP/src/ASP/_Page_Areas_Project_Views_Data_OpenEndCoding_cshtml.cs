/*
 * Renders a project's open-end coding page as a compiled Razor view whose Execute method writes
 * literal HTML and values from the model and resources in output order. It registers a "scripts"
 * section that loads the project data bundle and declares JavaScript objects of localized labels,
 * error messages and confirmation-dialog texts for the page's scripts. The body writes the shared
 * header, an action drop-down whose options depend on the model's permission flags, a collapsible
 * case filter from a child action, a question selector with a not-recoded counter, an empty table
 * container and the model's language options markup. The view keeps no state of its own.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using A4Survey.Helpers;
using A4Survey.Models;
using Evsano.API.Projects;

namespace ASP {
    /// <summary>
    /// The generic argument makes Model an OpenEndCodingModel, which supplies the permission flags,
    /// project id, open-end flag and language markup read below.
    /// </summary>
    public class _Page_Areas_Project_Views_Data_OpenEndCoding_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.OpenEndCodingModel> {
        public _Page_Areas_Project_Views_Data_OpenEndCoding_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the cast throws InvalidCastException
        /// if the application instance is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Output order matches call order, so moving a Write or WriteLiteral moves that fragment
        /// in the page.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

    // DefineSection only registers this lambda; it runs when the layout renders the "scripts"
    // section, not at this point in the body.
    DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

   // Emits the script tags for the bundle; whether they are combined or listed one per file
   // follows the bundling settings.
   Write(Scripts.Render("~/bundles/project/data"));

// Each key here becomes a property name in a JavaScript string map; Html.Raw writes the resource
// text without HTML encoding, so characters such as apostrophes appear literally inside the quoted
// values.
WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            \"Id\": \"");
   Write(Html.Raw(Resources.Labels.Id));
WriteLiteral("\",\r\n            \"CaseId\": \"");
   Write(Html.Raw(Resources.Labels.CaseId));
WriteLiteral("\",\r\n            \"Interviewer\": \"");
   Write(Html.Raw(Resources.Labels.Interviewer));
WriteLiteral("\",\r\n            \"InterviewerId\": \"");
   Write(Html.Raw(Resources.Labels.InterviewerId));
WriteLiteral("\",\r\n            \"Matrix\": \"");
   Write(Html.Raw(Resources.Labels.Matrix));
WriteLiteral("\",\r\n            \"Mention\": \"");
   Write(Html.Raw(Resources.Labels.Mention));
WriteLiteral("\",\r\n            \"Code\": \"");
   Write(Html.Raw(Resources.Labels.Code));
WriteLiteral("\",\r\n            \"PreCode\": \"");
   Write(Html.Raw(Resources.Labels.PreCode));
WriteLiteral("\",\r\n            \"EditablePreCode\": \"");
   Write(Html.Raw(Resources.Labels.EditablePreCode));
WriteLiteral("\",\r\n            \"Language\": \"");
   Write(Html.Raw(Resources.Labels.Language));
WriteLiteral("\",\r\n            \"OpenEnd\": \"");
   Write(Html.Raw(Resources.Labels.OpenEnd));
// This group holds labels for the response views and search, the next group holds validation error
// messages.
WriteLiteral("\",\r\n\r\n            \"AllOpenEnds\": \"");
   Write(Html.Raw(Resources.Labels.AllOpenEnds));
WriteLiteral("\",\r\n            \"NotRecoded\": \"");
   Write(Html.Raw(Resources.Labels.NotRecoded));
WriteLiteral("\",\r\n            \"RecodeFromCodeList\": \"");
   Write(Html.Raw(Resources.Labels.RecodeFromCodeList));
WriteLiteral("\",\r\n            \"SelectQuestions\": \"");
   Write(Html.Raw(Resources.Labels.SelectQuestions));
WriteLiteral("\",\r\n            \"ViewResponses\": \"");
   Write(Html.Raw(Resources.Labels.ViewResponses));
WriteLiteral("\",\r\n            \"SearchByCaseId\": \"");
   // The JavaScript key is spelled "SearchByCaseId" while the resource property is SearchByCaseID;
   // scripts look up the key, not the property name.
   Write(Html.Raw(Resources.Labels.SearchByCaseID));
WriteLiteral("\",\r\n\r\n            \"MaxCodeLengthExceeded\": \"");
   Write(Html.Raw(Resources.ErrorMessages.MaxCodeLengthExceeded));
WriteLiteral("\",\r\n            \"EmptyCode\": \"");
   Write(Html.Raw(Resources.ErrorMessages.EmptyCode));
WriteLiteral("\",\r\n            \"InvalidQuestionChoice\": \"");
   Write(Html.Raw(Resources.ErrorMessages.InvalidQuestionChoice));
WriteLiteral("\",\r\n\r\n            \"SearchOpenEndsCoding\": \"");
   Write(Html.Raw(Resources.Labels.SearchOpenEndsCoding));
// Each confirm object follows one shape: Title, Message, CheckBoxText and, for most,
// ConfirmButton.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetCasesResources = {\r\n            \"Title\": \"");
   Write(Html.Raw(Resources.Titles.ResetCases));
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Html.Raw(Resources.BlockTexts.ResetCases));
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Html.Raw(Resources.InlineTexts.ResetCasesConfirmation));
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
   Write(Html.Raw(Resources.Labels.Reset));
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteCasesResources = {\r\n            \"Title\": \"");
   Write(Html.Raw(Resources.Titles.DeleteCases));
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Html.Raw(Resources.BlockTexts.DeleteCases));
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Html.Raw(Resources.InlineTexts.DeleteCasesConfirmation));
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
   Write(Html.Raw(Resources.Labels.Delete));
// The filtered-delete dialog reuses the DeleteCases title and the delete-all checkbox text; only
// its Message differs from the delete-all dialog.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteFilteredCasesResources = {\r\n            \"Title\": \"");
   Write(Html.Raw(Resources.Titles.DeleteCases));
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Html.Raw(Resources.BlockTexts.DeleteFilteredCases));
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Html.Raw(Resources.InlineTexts.DeleteAllCasesConfirmation));
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
   Write(Html.Raw(Resources.Labels.Delete));
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteAllCasesResources = {\r\n            \"Title\": \"");
   Write(Html.Raw(Resources.Titles.DeleteCases));
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Html.Raw(Resources.BlockTexts.DeleteAllCases));
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Html.Raw(Resources.InlineTexts.DeleteAllCasesConfirmation));
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
   Write(Html.Raw(Resources.Labels.Delete));
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetLocationResources = {\r\n            \"Title\": \"");
   Write(Html.Raw(Resources.Titles.ResetRespondentLocation));
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Html.Raw(Resources.BlockTexts.ResetRespondentLocation));
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Html.Raw(Resources.InlineTexts.ResetRespondentLocation));
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
   Write(Html.Raw(Resources.Labels.Reset));
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActiveStatusResources = {\r\n            \"Title\": \"");
   // From here Write is used without Html.Raw, so these texts are HTML-encoded before landing in
   // the script, unlike the objects above; this object also has no ConfirmButton key.
   Write(Resources.Titles.RespondentStatus);
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Resources.BlockTexts.RespondentStatus);
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Resources.InlineTexts.RespondentStatus);
// Only Title and Message are set here, followed by a trailing comma before the closing brace.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmOverwriteCaseFilterResources = {\r\n            \"Title\": \"");
   Write(Resources.Titles.OverwriteCaseFilter);
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Resources.BlockTexts.OverwriteCaseFilter);
// ConfirmButton precedes CheckBoxText here; key order does not affect lookups on a JavaScript
// object.
WriteLiteral("\",\r\n        };\r\n\r\n        var confirmDeleteCaseFilterResources = {\r\n            \"Title\": \"");
   Write(Resources.Titles.DeleteCaseFilter);
WriteLiteral("\",\r\n            \"Message\": \"");
   Write(Resources.BlockTexts.DeleteCaseFilter);
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
   Write(Resources.Labels.Delete);
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");
   Write(Resources.InlineTexts.DeleteCaseFilter);
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

    });

WriteLiteral("\r\n<div class=\"opendEndCoding v-openEndCoding\">\r\n    <div id=\"main-header\">\r\n");

WriteLiteral("        ");

   // Html.Partial renders _MainHeader with this view's model, since no model argument is given.
   Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div class=\"toolbar\">\r\n");

WriteLiteral("            ");

       // Each option gets a label, a boolean computed from the model and HTML attributes; for
       // example with CanModify true, CanCreate false, CanDelete true, CanImport false and
       // CanExport true, the add-code flag is true, the unlabeled third option's flag is true,
       // export is true and import is false. The last argument passes ContainsOpenEndQuestion to
       // the helper.
       Write(Html.RenderButtonDropDown(new ButtonDropDownOptionModel[] {
            new ButtonDropDownOptionModel(Resources.Labels.Recode, Model.CanFindAndReplace && Model.CanModify, new { @class = "h-recode" }),
            new ButtonDropDownOptionModel(Resources.Labels.AddCodeToQuestion, (Model.CanCreate || Model.CanDelete) && Model.CanModify, new { @class = "h-addCodes" }),
            new ButtonDropDownOptionModel(true, Model.CanModify && (Model.CanCreate || Model.CanDelete) && (Model.CanImport || Model.CanExport)),
            new ButtonDropDownOptionModel(Resources.Labels.Export, Model.CanExport, new { @class = "h-exportOpenEndCoding button-export" }),
            new ButtonDropDownOptionModel(Resources.Labels.Import, Model.CanImport, new { @class = "h-importOpenEndCoding" })
        }, null, "button-group-actions", null, Model.ContainsOpenEndQuestion));

// The filter box starts collapsed: the caret points right and its content div carries the hidden
// class.
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div class=\"main-content\">\r\n        <div class=\"case-filter-" +
"container section-box collapsible\">\r\n            <div class=\"section-header\"" +
">\r\n                <span class=\"fa fa-fw fa-caret-right\"></span>");

                                                      Write(Resources.Labels.Filter);

WriteLiteral(@"
            </div>
            <div class=""section-content callbackcasefilter hidden"">
");

           // RenderAction writes the CaseFilters child action's output straight into the response
           // here; showApplyButton is false because the footer below supplies its own clear and
           // apply buttons, and the filter type is limited to OpenEnd.
           Html.RenderAction("_CaseFilter", "CaseFilters", new { module = "Project", id = Model.ProjectId, showApplyButton = false, allowCreate = true, paradataFilterType = CaseFilterTypeEnum.OpenEnd });

// The summary div and the clear/apply buttons start empty or hidden in the markup.
WriteLiteral("\r\n            </div>\r\n            <div class=\"section-footer clearfix\">\r\n                " +
"<div class=\"title v-caseFilterSummary\"></div>\r\n                <div style=\"" +
"text-align: center;\">\r\n                    <div class=\"link-button v-createFil" +
"terMessage\">");

                                                       Write(Resources.InlineTexts.CreateFilterMessage);

WriteLiteral(@"</div>
                </div>
                <div class=""buttons hidden"">
                    <div class=""link-button h-clearFilter"">");

                                                      Write(Resources.Labels.ClearFilter);

WriteLiteral("</div>\r\n                    <div class=\"button primary h-applyFilter\">");

                                                        Write(Resources.Labels.ApplyFilter);

WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n");

// The first section-content div is empty and hidden; only the second holds the question controls.
WriteLiteral("        <div class=\"question-selection-container\">\r\n            <div class=\"conten" +
"t section-box\">\r\n                <div class=\"section-content hidden\">\r\n     " +
"           </div>\r\n                <div class=\"section-content\">\r\n            " +
"        <div class=\"filter-content\">\r\n                        <div class=\"filt" +
"er-section-content\">\r\n");

WriteLiteral("                            ");

                       // With a null value, Html.TextBox takes the value from ModelState or
                       // ViewData under "OpenEndQuestion" if one exists, otherwise it renders
                       // empty.
                       Write(Html.TextBox("OpenEndQuestion", null, new { @class = "h-openEndQuestion" }));

WriteLiteral("\r\n");

WriteLiteral("                            ");

                       // The hidden field is named "QuestionNameSelected" and, given no value,
                       // likewise draws its value from ModelState or ViewData.
                       Write(Html.Hidden("QuestionNameSelected"));

WriteLiteral("\r\n                        </div>\r\n                        <div class=\"filte" +
"r-section-content\">\r\n                            <label>\r\n                  " +
"              <span id=\"questionOpenEnd\"></span>\r\n                            </" +
"label>\r\n                        </div>\r\n                        <div class=\"" +
"filter-section-content\">\r\n                            <label>\r\n");

WriteLiteral("                                ");

                           Write(Resources.Labels.NotRecodedCaseCount);

// The not-recoded count starts as a literal 0 in the markup, and the coding table container is
// written empty.
WriteLiteral(": <span id=\"notRecodedCaseCount\">0</span>\r\n                            </label" +
">\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"h-open-end" +
"-coding-table\"></div>\r\n\r\n");

WriteLiteral("        ");

   // LanguageOptions is written without encoding, so the model string must already be HTML; a null
   // value writes nothing.
   Write(Html.Raw(Model.LanguageOptions));

WriteLiteral("\r\n    </div>\r\n</div>\r\n");

        }
    }
}
