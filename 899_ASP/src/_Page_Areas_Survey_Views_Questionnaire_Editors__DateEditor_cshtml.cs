/*
 * Renders the editor panel for a date question. The main column holds the basic-fields partial, a
 * select for the date type, an optional select for how the date is displayed, and the advanced
 * section. The options column holds the common options and common actions partials. Each select
 * marks the option whose value equals the matching string property of DateQuestionModel, and
 * carries a data-name attribute and a v-setting class. The display select is emitted only when
 * Model.Basic.UseS2 is false, so Model.Basic must not be null.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 14 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
using A4Survey.Areas.Survey.Models;

#line default
#line hidden
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 17 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 18 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
using A4Survey;

#line default
#line hidden
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 21 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 22 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
using Evsano.API.Settings;

#line default
#line hidden
    
    #line 23 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 24 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 25 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 26 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
using Evsano.Resources;

#line default
#line hidden
    
    #line 27 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 28 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 29 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"

#line default
#line hidden
    
    #line 30 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
using Evsano;

#line default
#line hidden

    /// <summary>
    /// Model is a DateQuestionModel. DateType and DisplayOptions are compared as strings against
    /// the option values below, and Basic is used both for partials and for the UseS2 test.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__DateEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DateQuestionModel> {

        public _Page_Areas_Survey_Views_Questionnaire_Editors__DateEditor_cshtml() {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax, throwing InvalidCastException for any
        /// other application type; nothing in Execute reads it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Emits the markup in document order through two calls. WriteLiteral copies text
        /// unchanged. Write HTML-encodes plain strings and passes already-encoded HTML, such as the
        /// result of Html.Partial, through untouched.
        /// </summary>
        public override void Execute() {
            
// Opens editor-content and question-main-content; both stay open until the closing literals at the
// end of the method.
WriteLiteral("<div");

            WriteLiteral(" class=\"editor-content\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"question-main-content\"");

            WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
   // Renders the basic-fields partial with Model.Basic, the same object later tested for UseS2 and
   // passed to the common actions partial.
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

#line default
#line hidden
WriteLiteral("\r\n\r\n        <div");

            WriteLiteral(" class=\"ui-control-container\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"label\"");

            WriteLiteral(">");

            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                   // Label text comes from Resources.Labels and goes through
                                   // Write, so a plain string here has any markup characters
                                   // encoded rather than interpreted.
                                   Write(Resources.Labels.Type);

#line default
#line hidden
            WriteLiteral("</div>\r\n            <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n                <select");

            // The data-name attribute and the two classes are the only identifiers on this select.
            // It has no name attribute, so a plain form post does not submit its value.
            WriteLiteral(" data-name=\"Type\"");

            WriteLiteral(" class=\"v-setting v-dateType\"");

            WriteLiteral(">\r\n                    <option");

            WriteLiteral(" value=\"DateTime\"");

            WriteLiteral(" ");

            
            #line 51 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                             // An option gets a selected attribute only when
                                             // Model.DateType equals its value exactly. String ==
                                             // is ordinal and case-sensitive, so a DateType of
                                             // "Month" marks only the Month option, while "month"
                                             // marks none.
                                             Write(Model.DateType == "DateTime" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            // Closes the option's start tag after the optional attribute; the localized label that
            // follows becomes the option's visible text.
            WriteLiteral(">");

            
            #line 51 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                                    Write(Resources.Labels.DateTime);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Date\"");

            WriteLiteral(" ");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                        // When DateType is null or matches none of the eight
                                        // values, no option is marked and the browser shows the
                                        // first one, DateTime.
                                        Write(Model.DateType == "Date" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                         Write(Resources.Labels.Date);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Year\"");

            WriteLiteral(" ");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                        // Year, Month and Day follow the same pattern. The value
                                        // attribute and the compared string must stay identical,
                                        // or a stored DateType will no longer show as selected.
                                        Write(Model.DateType == "Year" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                         Write(Resources.Labels.Year);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Month\"");

            WriteLiteral(" ");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                         Write(Model.DateType == "Month" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                          Write(Resources.Labels.Month);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Day\"");

            WriteLiteral(" ");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                       Write(Model.DateType == "Day" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                       Write(Resources.Labels.Day);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Time\"");

            WriteLiteral(" ");

            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                        // Time, Hours and Minutes repeat the pattern. Each
                                        // comparison is independent, so it is only because the
                                        // eight values are distinct that at most one option is
                                        // marked.
                                        Write(Model.DateType == "Time" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                         Write(Resources.Labels.Time);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Hours\"");

            WriteLiteral(" ");

            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                         Write(Model.DateType == "Hours" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                          Write(Resources.Labels.Hours);

#line default
#line hidden
            WriteLiteral("</option>\r\n                    <option");

            WriteLiteral(" value=\"Minutes\"");

            WriteLiteral(" ");

            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                           Write(Model.DateType == "Minutes" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                           Write(Resources.Labels.Minutes);

#line default
#line hidden
            // Closes the select, its field div and the type ui-control-container before the
            // conditional block.
            WriteLiteral("</option>\r\n                </select>\r\n            </div>\r\n        </div>\r\n\r\n");

            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
     // The display-options control is written only when UseS2 on Model.Basic is false. When UseS2
     // is true, nothing up to the closing brace is emitted and the page goes straight on to the
     // advanced section. A null Model.Basic throws NullReferenceException here.
     if (!Model.Basic.UseS2)
    {

#line default
#line hidden
WriteLiteral("            <div");

            WriteLiteral(" class=\"ui-control-container\"");

            WriteLiteral(">\r\n                <div");

            WriteLiteral(" class=\"label\"");

            WriteLiteral(">");

            
            #line 66 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                       Write(Resources.Labels.DisplayOptions);

#line default
#line hidden
            WriteLiteral("</div>\r\n                <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n                    <select");

            // This select edits DisplayOptions. Unlike the type select, it carries only the
            // v-setting class.
            WriteLiteral(" data-name=\"DisplayOptions\"");

            WriteLiteral(" class=\"v-setting\"");

            WriteLiteral(">\r\n                        <option");

            WriteLiteral(" value=\"DisplayTextBox\"");

            WriteLiteral(" ");

            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                     // Uses the same selection rule as the type select. A
                                                     // DisplayOptions of "DisplayCalendar" marks only the
                                                     // second option, while null or an unlisted value
                                                     // marks none and leaves the browser on
                                                     // DisplayTextBox.
                                                     Write(Model.DisplayOptions == "DisplayTextBox" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                                            Write(Resources.Labels.DisplayTextBox);

#line default
#line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"DisplayCalendar\"");

            WriteLiteral(" ");

            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                      Write(Model.DisplayOptions == "DisplayCalendar" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                                            Write(Resources.Labels.DisplayCalendar);

#line default
#line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"DisplaySeparateParts\"");

            WriteLiteral(" ");

            
            #line 70 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                           // The three values in this select must match the
                                                           // strings stored in DisplayOptions exactly, case
                                                           // included.
                                                           Write(Model.DisplayOptions == "DisplaySeparateParts" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
            WriteLiteral(">");

            
            #line 70 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
                                                                                                                                                  Write(Resources.Labels.DisplaySeparateParts);

#line default
#line hidden
            // Closes the select, field and container inside the conditional, so the markup stays
            // balanced whether or not the branch runs.
            WriteLiteral("</option>\r\n                    </select>\r\n                </div>\r\n            </div>\r\n");

            
            #line 74 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
    }

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 76 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
   // No model argument is given, so the partial receives this view's ViewData and with it the
   // whole DateQuestionModel.
   Write(Html.Partial("Controls/_AdvanceSection"));

#line default
#line hidden
// Ends question-main-content and opens the options column with its inner-content wrapper.
WriteLiteral("\r\n    </div>\r\n    <div");

            WriteLiteral(" class=\"question-main-options\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"inner-content\"");

            WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 80 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
      // The options column holds only common options and common actions; this editor renders no
      // randomization or min/max partials.
      Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 81 "..\..\Areas\Survey\Views\Questionnaire\Editors\_DateEditor.cshtml"
      // Model.Basic is handed to the actions partial as well, so it sees the same basic settings
      // object as the first partial.
      Write(Html.Partial("Controls/_CommonActions",Model.Basic));

#line default
#line hidden
// Closes inner-content, question-main-options and editor-content, matching the wrappers still
// open.
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
