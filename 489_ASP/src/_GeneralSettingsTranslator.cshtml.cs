/*
 * Renders the General section of a survey translation editor as a four-column HTML table. The
 * columns are a two-cell label area, the text in the language being translated and the text in the
 * reference language. The GeneralSettingsTranslator model supplies the values, and its
 * BaseTranslateModel supplies both language codes and the CanModifyTranslations flag. The body has
 * two rows, one for the question title and one for the question text. In each row the translated
 * value goes into an editable div when modification is allowed, and is written as sanitized raw
 * HTML otherwise. The reference value is sanitized raw HTML in both rows.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.Utilities;
    
    #line 6 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
    using A4Survey.Areas.Survey.Translate.Models;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Strongly typed view page whose Model is read directly throughout Execute with no null
    /// checks. A null model or a null BaseTranslateModel throws as soon as the header language
    /// labels are written.
    /// </summary>
    public class _Page_Areas_Survey_Views_Translate_Editors_Translators__GeneralSettingsTranslator_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.GeneralSettingsTranslator>
    {
        public _Page_Areas_Survey_Views_Translate_Editors_Translators__GeneralSettingsTranslator_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax, so an application object of any other
        /// type raises an InvalidCastException when this property is read.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the markup strictly in document order. WriteLiteral emits fixed HTML unchanged,
        /// while Write HTML-encodes strings unless they are an IHtmlString, such as the result of
        /// Html.Raw.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n<table");

WriteLiteral(" class=\"data-table\"");

WriteLiteral(">\r\n    <caption>");

            
            #line 10 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
        // The caption text comes from the Labels resource, so it follows the resource culture in
        // effect for the request.
        Write(Resources.Labels.General);

            
            #line default
            #line hidden
WriteLiteral("</caption>\r\n    <thead>\r\n        <tr");

WriteLiteral(" class=\"header-row\"");

// The two empty header cells sit above the label cell that each body row spans with colspan=2.
// This keeps the header at four cells and each body row at four columns: two label columns, a
// translate cell and a reference cell.
WriteLiteral(">\r\n            <th></th>\r\n            <th></th>\r\n            <th>");

            
            #line 14 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
           Write(Resources.Labels.Translate);

            
            #line default
            #line hidden
WriteLiteral(" (");

            
            #line 14 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                                                   // GetLanguageLabel turns the translate language code
                                                                   // into the name shown in parentheses after the
                                                                   // Translate heading. Write then encodes that name.
                                                                   Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.TranslateLanguageCode));

            
            #line default
            #line hidden
WriteLiteral(")</th>\r\n            <th>");

            
            #line 15 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
           Write(Resources.Labels.Reference);

            
            #line default
            #line hidden
WriteLiteral(" (");

            
            #line 15 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                                                     // Same pattern for the reference language, so the
                                                                     // two headings show which language each data column
                                                                     // holds.
                                                                     Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.ReferenceLanguageCode));

            
            #line default
            #line hidden
WriteLiteral(")</th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n        <tr>\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                   Write(Resources.Labels.Title);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                 // Editable branch. The title goes through Write, so any markup inside
                 // TranslateQuestionTitle is HTML-encoded and appears as text inside the div
                 // rather than being interpreted.
                 if (Model.BaseTranslateModel.CanModifyTranslations)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" data-key=\"questionText\"");

// The class list differs from the text row's div only in its last class, v-questionTitle, which is
// the one thing telling the two editable divs apart. Both carry the same data-key value.
WriteLiteral(" class=\"editable v-qeRichEditText v-translationTextBox v-questionTitle\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 23 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                   Write(Model.TranslateQuestionTitle);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                }
                else
                {
            
            #line default
            #line hidden
            
            #line 27 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
               // Read-only branch. The title is first passed through Validator.SanitizeHtml, and
               // Html.Raw then emits the result without encoding, so it renders as HTML rather
               // than as escaped text.
               Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(Model.TranslateQuestionTitle)));

            
            #line default
            #line hidden
            
            #line 27 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                                                                 
                }

            
            #line default
            #line hidden
WriteLiteral("            </td>\r\n            <td");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">");

            
            #line 29 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                              // The reference title is written the same
                                              // sanitized-raw way whatever CanModifyTranslations
                                              // is, so the reference column never becomes
                                              // editable.
                                              Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(Model.ReferenceQuestionTitle)));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr>\r\n            <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">");

            
            #line 32 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                   Write(Resources.Labels.Text);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                 // The flag is read again for the second row, so both rows switch between editable
                 // and read-only together for a given model.
                 if (Model.BaseTranslateModel.CanModifyTranslations)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" data-key=\"questionText\"");

WriteLiteral(" class=\"editable v-qeRichEditText v-translationTextBox v-questionText\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 36 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                   // As with the title, Write encodes TranslateQuestionText, so the editable div
                   // shows its markup as literal text.
                   Write(Model.TranslateQuestionText);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n");

            
            #line 38 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                }
                else
                {
            
            #line default
            #line hidden
            
            #line 40 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
               // Read-only text uses the same SanitizeHtml-then-Html.Raw sequence as the title.
               Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(Model.TranslateQuestionText)));

            
            #line default
            #line hidden
            
            #line 40 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                                                               
                }

            
            #line default
            #line hidden
WriteLiteral("            </td>\r\n            <td");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">");

            
            #line 42 "..\..\Areas\Survey\Views\Translate\Editors\Translators\_GeneralSettingsTranslator.cshtml"
                                              // The reference question text is always rendered
                                              // sanitized and raw, mirroring the title row.
                                              Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(Model.ReferenceQuestionText)));

            
            #line default
            #line hidden
// Closes the body and the table. The markup is complete only if both rows were written.
WriteLiteral("</td>\r\n        </tr>\r\n    </tbody>\r\n</table>\r\n");

        }
    }
}
#pragma warning restore 1591
