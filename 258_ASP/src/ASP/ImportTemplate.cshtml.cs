/*
 * Renders the modal dialog for importing a template's questionnaire, translation and look-and-feel
 * from uploaded files, and posts all three in one multipart form. Execute sets the dialog layout,
 * fills the styles and scripts sections, then writes the form body in order. The scripts section
 * puts localized error texts into a client object ahead of the import bundle. Each of the three
 * upload blocks shows a file input, a server validation message, a hidden client validation slot
 * and instructions, plus a result message once the model carries an import result from a previous
 * post. After the form, an afterCloseScript section sets a flag on the parent window's templates
 * object.
 */
namespace ASP
{
using System.Web.Mvc;
using System.Web.Mvc.Html;

    #line 2 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
using A4Survey;

#line default
#line hidden

#line 3 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
using A4Survey.Helpers;

#line default
#line hidden

#line 4 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
using Evsano.Resources;

#line default
#line hidden

#line 5 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"

#line default
#line hidden

#line 1 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
using System.Web.Optimization;

#line default
#line hidden

#line 6 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
using Torrira.SAT.BLL.DataServices;

#line default
#line hidden

    /// <summary>
    /// View page whose Model is an ImportTemplateModel; every Model member it reads (SurveyName,
    /// Questions, the three files, the three results, TranslationLanguages, SurveyId) must be set
    /// by the action that renders it.
    /// </summary>
    public class _Page_Areas_Library_Views_Templates_ImportTemplate_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Library.Models.ImportTemplateModel>
    {
        public _Page_Areas_Library_Views_Templates_ImportTemplate_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax, so reading it throws
        /// InvalidCastException if the application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page strictly top to bottom into the response, so the order of Write and
        /// WriteLiteral calls is the order of the markup; WriteLiteral emits text unchanged, while
        /// Write HTML-encodes anything that is not already an IHtmlString.
        /// </summary>
        public override void Execute()
        {


WriteLiteral("\r\n");

#line 13 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
  
    // Dialog layout that wraps this body; the sections defined below are only emitted where that
    // layout renders them.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden


WriteLiteral("\r\n");

            // Section body is a callback run when the layout renders the section, not at this
            // point in Execute.
            DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

#line 16 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Styles.Render emits the link tags for a bundle by its virtual path, so the path must match a
// bundle registered under that name.
Write(Styles.Render("~/Content/Style/Survey/ImportExport/css"));

#line default
#line hidden


WriteLiteral("\r\n");

WriteLiteral("    ");

#line 17 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
Write(Styles.Render("~/Content/Style/Library/css"));

#line default
#line hidden


WriteLiteral("\r\n");

            }
);

WriteLiteral("\r\n");

            // Runs at layout render time, so the inline resource object below is written before
            // the import bundle script that follows it.
            DefineSection("scripts", () => {

WriteLiteral("\r\n    <script");

// Loads the xlsx script before the import bundle so that bundle can use it on the page.
WriteLiteral(" src=\"//cdnjs.cloudflare.com/ajax/libs/xlsx/0.17.5/xlsx.min.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Builds importvalidationResource as a JavaScript object literal whose values are localized error
// messages; each value is written between the double quotes of a JS string, so the server-side
// text lands straight inside that literal.
WriteLiteral(">\r\n        var importvalidationResource = {\r\n        \"AllFieldsRequired\": \"");

#line 99 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                          Write(Html.Raw(Resources.ErrorMessages.AllFieldsRequired));

#line default
#line hidden

WriteLiteral("\",\r\n        \"InvalidFileFormatForQuestionnaire\": \"");

#line 100 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                         Write(Html.Raw(Resources.ErrorMessages.InvalidFileFormatForQuestionnaire));

#line default
#line hidden

WriteLiteral("\",\r\n        \"InvalidFileFormatForTranslation\": \"");

#line 101 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                       Write(Html.Raw(Resources.ErrorMessages.InvalidFileFormatForTranslation));

#line default
#line hidden

WriteLiteral("\",\r\n        \"InvalidFileFormat\": \"");

#line 102 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                          Write(Html.Raw(Resources.ErrorMessages.InvalidFileFormat));

#line default
#line hidden

WriteLiteral("\",\r\n        \"InvalidFileType\": \"");

#line 103 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                      // Unlike its neighbours, this entry goes through Write without Html.Raw, so
                      // the formatted text is HTML-encoded; the format fills {0} with " xls,
                      // xlsx", e.g. a resource "Allowed types:{0}" gives "Allowed types: xls,
                      // xlsx".
                      Write(string.Format(Resources.ErrorMessages.InvalidFileType, " xls, xlsx"));

#line default
#line hidden

WriteLiteral("\",\r\n        \"FileRequired\": \"");

#line 104 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                     Write(Html.Raw(Resources.ErrorMessages.FileRequired));

#line default
#line hidden

// Closes the object literal and the script tag; the entry before the brace keeps a trailing comma.
WriteLiteral("\",\r\n       }\r\n    </script>\r\n");

WriteLiteral("    ");

#line 107 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Bundle for the import page, rendered after the resource object it reads from.
Write(Scripts.Render("~/bundles/library/templates/import"));

#line default
#line hidden

WriteLiteral("\r\n");

            }
);

WriteLiteral("\r\n");

#line 109 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Posts to the ImportTemplate action of the Templates controller; multipart/form-data is needed
// for the browser to send file contents rather than only file names, and disposing the form at the
// end of the using block writes the closing form tag.
using (Html.BeginForm("ImportTemplate", "Templates", FormMethod.Post, new { enctype = "multipart/form-data" }))
{

#line default
#line hidden

#line 109 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                                                              

#line default
#line hidden


#line 110 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Writes a hidden anti-forgery field and its matching cookie, both inside the form so they go out
// with the post.
Write(Html.AntiForgeryToken());

#line default
#line hidden

WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-import\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header v-header fixed\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

#line 112 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                                // string.Format fills the title resource with the
                                                                                // survey name; a placeholder above {0} in the
                                                                                // resource would make it throw FormatException.
                                                                                Write(string.Format(Resources.Titles.ImportTemplate, Model.SurveyName));

#line default
#line hidden

WriteLiteral("</div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"import-template-content content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"page-title\"");

WriteLiteral(">");

#line 114 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                       // Same pattern with the question count, e.g.
                                                       // Questions = 12 turns "{0} questions" into "12
                                                       // questions".
                                                       Write(string.Format(Resources.InlineTexts.ImportExportQuestionInformation, Model.Questions));

#line default
#line hidden

WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"import-export\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"section v-section\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"title required\"");

WriteLiteral(">");

#line 116 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                       Write(Resources.Titles.Questionnaire);

#line default
#line hidden

WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"main\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"subtitle\"");

WriteLiteral(">");

#line 119 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                            Write(Resources.InlineTexts.SelectFileForImport);

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("                                ");

#line 121 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// TextBoxFor with type = "file" renders a file input bound by name to QuestionnaireFile, so the
// posted file binds back to that model property; the h-fileUpload class marks it for the client
// script.
Write(Html.TextBoxFor(x => x.QuestionnaireFile,new { type = "file", @class = "h-fileUpload" }));

#line default
#line hidden

WriteLiteral("\r\n                                <span");

WriteLiteral(" class=\"clear-file h-clearFile clear-file-template\"");

WriteLiteral(">");

#line 122 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                                                  Write(Resources.Labels.Clear);

#line default
#line hidden

WriteLiteral("</span>\r\n                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

#line 123 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                  // Server-side validation message for the
                                                                  // questionnaire file, empty unless ModelState holds
                                                                  // an error for that property.
                                                                  Write(Html.ValidationMessageFor(x => x.QuestionnaireFile));

#line default
#line hidden

WriteLiteral("</div>\r\n                                <div");

WriteLiteral(" class=\"field-validation d-none\"");

// Hidden target, found by id, for client-side validation text on the questionnaire file.
WriteLiteral(" id=\"validateQuestionnaireFile\"");

WriteLiteral("></div>\r\n                                <div");

WriteLiteral(" class=\"instructions\"");

WriteLiteral(">");

#line 125 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                             Write(Html.Raw(Resources.BlockTexts.ImportQuestionnaireInstructions));

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 126 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                
                                    // Result block appears only after an import attempt has set
                                    // QuestionnaireResult; on the first render it is null and
                                    // nothing is written.
                                    if (Model.QuestionnaireResult != null)
                                    {

#line default
#line hidden

WriteLiteral("                                    <div");

WriteLiteral(" class=\"result v-importResult\"");

WriteLiteral(">");

#line 128 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                        // ExportHelper builds the message text from the
                                                                        // result object; its overloads are chosen by
                                                                        // argument type here and below.
                                                                        Write(ExportHelper.GetImportResultMessage(Model.QuestionnaireResult));

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 129 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                    }
                                

#line default
#line hidden

WriteLiteral("                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"section v-section\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"title required\"");

WriteLiteral(">");

#line 135 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                       Write(Resources.Titles.Translate);

#line default
#line hidden

WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"main\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"subtitle\"");

WriteLiteral(">");

#line 138 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                            Write(Resources.InlineTexts.SelectFileForImport);

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("                                ");

#line 140 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Translation upload uses the same markup as the questionnaire block but binds to TranslationFile.
Write(Html.TextBoxFor(x => x.TranslationFile,new { type = "file", @class = "h-fileUpload" }));

#line default
#line hidden

WriteLiteral("\r\n                                <span");

// This clear link lacks the clear-file-template class that the questionnaire and look-and-feel
// links carry, so client code selecting by that class treats the translation input apart.
WriteLiteral(" class=\"clear-file h-clearFile\"");

WriteLiteral(">");

#line 141 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                          Write(Resources.Labels.Clear);

#line default
#line hidden

WriteLiteral("</span>\r\n                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

#line 142 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                  Write(Html.ValidationMessageFor(x => x.TranslationFile));

#line default
#line hidden

WriteLiteral("</div>\r\n                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

#line 143 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                  // Second message slot for errors recorded against
                                                                  // TranslationLanguages, so language problems show
                                                                  // beside the translation file.
                                                                  Write(Html.ValidationMessageFor(x => x.TranslationLanguages));

#line default
#line hidden

WriteLiteral("</div>\r\n                                <div");

WriteLiteral(" class=\"field-validation d-none\"");

WriteLiteral(" id=\"validateTranslationFile\"");

WriteLiteral("></div>\r\n                                <div");

WriteLiteral(" class=\"instructions\"");

WriteLiteral(">");

#line 145 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                             Write(Html.Raw(Resources.BlockTexts.ImportTranslationInstructions));

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 146 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                
                                    if (Model.TranslationResult != null)
                                    {

#line default
#line hidden

WriteLiteral("                                    <div");

WriteLiteral(" class=\"result v-importResult\"");

WriteLiteral(">");

#line 148 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                        // The translation result message also takes
                                                                        // TranslationLanguages, so it can report on the
                                                                        // languages handled.
                                                                        Write(ExportHelper.GetImportResultMessage(Model.TranslationResult, Model.TranslationLanguages));

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 149 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                    }
                                

#line default
#line hidden

WriteLiteral("                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"section v-section\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"title required\"");

WriteLiteral(">");

#line 155 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                       Write(Resources.Titles.LookAndFeel);

#line default
#line hidden

WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"main\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"subtitle\"");

WriteLiteral(">");

#line 158 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                            Write(Resources.InlineTexts.SelectFileForImport);

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("                                ");

#line 160 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Look-and-feel upload, bound to LookAndFeelFile like the two blocks above.
Write(Html.TextBoxFor(x => x.LookAndFeelFile,new { type = "file", @class = "h-fileUpload" }));

#line default
#line hidden

WriteLiteral("\r\n                                <span");

WriteLiteral(" class=\"clear-file h-clearFile clear-file-template\"");

WriteLiteral(">");

#line 161 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                                                  Write(Resources.Labels.Clear);

#line default
#line hidden

WriteLiteral("</span>\r\n                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

#line 162 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                  Write(Html.ValidationMessageFor(x => x.LookAndFeelFile));

#line default
#line hidden

WriteLiteral("</div>\r\n                                <div");

WriteLiteral(" class=\"field-validation d-none\"");

WriteLiteral(" id=\"validateLookAndFeelFile\"");

WriteLiteral("></div>\r\n                                <div");

WriteLiteral(" class=\"instructions\"");

WriteLiteral(">");

#line 164 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                             Write(Html.Raw(Resources.BlockTexts.ImportLookAndFeelInstructions));

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 165 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                
                                    // Copied to a local so the emptiness test below reads the same
                                    // value that is passed on for the message.
                                    ThemeDataServiceResult LookAndFeelResult = Model.LookAndFeelResult;
                                    // Unlike the other two results, this one is tested with
                                    // IsEmpty instead of a null check; the message is written only
                                    // when IsEmpty is false.
                                    if (!LookAndFeelResult.IsEmpty)
                                    {

#line default
#line hidden

WriteLiteral("                                    <div");

WriteLiteral(" class=\"result v-importResult\"");

WriteLiteral(">");

#line 168 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                        Write(ExportHelper.GetImportResultMessage(Model.LookAndFeelResult));

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 169 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                    }
                                

#line default
#line hidden

WriteLiteral("                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer fixed v-footer\"");

WriteLiteral(">\r\n            <input");

// Submit button posts the whole form, so all three selected files travel in one request.
WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"importButton\"");

WriteLiteral(" class=\"primary button-import\"");

WriteLiteral(" value=\"");

#line 175 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                              Write(Resources.Labels.Import);

#line default
#line hidden

WriteLiteral("\" />\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"CloseUpdateBtn\"");

WriteLiteral(" class=\"button\"");

WriteLiteral(" value=\"");

#line 176 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                                                    Write(Resources.Labels.Cancel);

#line default
#line hidden

// Cancel runs modalDialog.close() in the browser and does not submit.
WriteLiteral("\" onclick=\"modalDialog.close()\"");

WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n");

#line 178 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Hidden field posts the Questions value back with the form, so it is present in the model when
// the action handles the post.
Write(Html.HiddenFor(x => x.Questions));

#line default
#line hidden


#line 179 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
// Hidden field carries SurveyId back; the anonymous object adds a literal prefix attribute to the
// input and does not change its name.
Write(Html.HiddenFor(x => x.SurveyId, new { @prefix = "hdnTemplateId" }));

#line default
#line hidden

#line 180 "..\..\Areas\Library\Views\Templates\ImportTemplate.cshtml"
                                       
}

#line default
#line hidden

            // Defined after the form closes, so its content is not part of the form markup; the
            // layout decides where it is emitted.
            DefineSection("afterCloseScript", () => {

// Raw script text that sets showImportSuccess on the parent window's mySurveyTemplates object,
// read through a4.parent().
WriteLiteral("\r\n    a4.parent().mySurveyTemplates.showImportSuccess = true;\r\n\r\n");

            }
);

        }
    }
}
#pragma warning restore 1591
