/*
 * Renders the display-elements part of a theme editor as HTML, taking every initial state from a
 * GeneralSettingsControlModel. Execute writes two column divs in a fixed order. The first holds
 * six Show/Hide radio pairs whose checked state comes from boolean model flags. The second holds
 * two four-option dropdowns driven by integer model fields, then five rows drawn by two shared
 * partial views. Visible text comes from the Titles and Labels resource classes, while ids, names
 * and option values are fixed strings that do not change with the language.
 */
namespace ASP {
    using A4Survey.Models;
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
    
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Page class whose Model is typed as GeneralSettingsControlModel. Execute reads Model many
    /// times and never checks it for null. A null model therefore throws NullReferenceException at
    /// the first flag read (PageHeaderShow), after the heading and the first label have already
    /// been written.
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__DisplayElementsEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.GeneralSettingsControlModel> {
/// <summary>
/// Exposes the running HttpApplication as global_asax through a direct cast, which throws
/// InvalidCastException if the application object is any other type; Execute never reads it.
/// </summary>
protected global_asax ApplicationInstance
{
    get
    {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}


        /// <summary>
        /// Emits the markup strictly top to bottom. Tags are split across calls, for example
        /// "&lt;div", then a class attribute, then "&gt;", so the call order is the HTML order.
        /// Moving, dropping or reordering one call leaves a tag unclosed or puts an attribute on
        /// the wrong element.
        /// </summary>
        public override void Execute() {
// Opens the first column. Its closing tag is written only in the literal just before the second
// column starts, so every radio row in between sits inside it.
WriteLiteral("<div");

// The whole first column carries v-moduleExcluded, as does the language-selector row further down.
// Any style or script keyed on that class therefore reaches all six radio rows and that one
// dropdown row, but not the rest of the second column.
WriteLiteral(" class=\"column flex-section v-moduleExcluded\"");

WriteLiteral(">\r\n    <h3>");


            
            #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
    // The section heading is the only use of Titles; every other visible string comes from Labels.
    Write(Titles.DisplaySettings);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

// Each row's text sits in a span with its own id, separate from the inputs' ids, so script can
// find the label text without touching the controls.
WriteLiteral(" id=\"PageHeaderLabel\"");

WriteLiteral(">");


                                           
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                       Write(Labels.PageHeader);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-pageHeaderShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"PageHeaderShow\"");

// Both inputs of this pair share the name PageHeaderVisibility, so the browser keeps at most one
// checked. A form post sends the chosen value, "PageHeaderShow" or "PageHeaderHide", rather than
// true or false, so code reading it must compare against these words.
WriteLiteral(" name=\"PageHeaderVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"PageHeaderShow\"");

WriteLiteral(" ");


                                                                                            // The Show input gets the checked marker only when
                                                                                            // Model.PageHeaderShow is true; otherwise
                                                                                            // String.Empty adds nothing and the input stays
                                                                                            // unchecked.
                                                                                            Write(Model.PageHeaderShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

// The label's for value equals the input's id, so clicking the word selects that radio; renaming
// one without the other breaks this link.
WriteLiteral(" for=\"PageHeaderShow\"");

WriteLiteral(">");


                                                                                                                                                   Write(Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-pageHeaderShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"PageHeaderHide\"");

WriteLiteral(" name=\"PageHeaderVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"PageHeaderHide\"");

WriteLiteral(" ");


                                                                                            // The Hide test is the exact negation of the Show
                                                                                            // test, so exactly one input of the pair starts
                                                                                            // checked: true marks Show, false marks Hide, never
                                                                                            // both and never neither.
                                                                                            Write(!Model.PageHeaderShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"PageHeaderHide\"");

WriteLiteral(">");


                                                                                                                                                   Write(Labels.Hide);

            
            #line default
            #line hidden
// Closes the page-header field and row and opens the page-title row, so the rows stay siblings
// inside the same wrapper.
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"PageTitleLabel\"");

WriteLiteral(">");


                                          
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                      Write(Labels.PageTitle);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-pageTitleShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"PageTitleShow\"");

// The page-title pair uses its own group name, PageTitleVisibility, so picking here does not clear
// the header choice; each pair needs a distinct name for this independence.
WriteLiteral(" name=\"PageTitleVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"PageTitleShow\"");

WriteLiteral(" ");


                                                                                          // Checked only when Model.PageTitleShow is true.
                                                                                          Write(Model.PageTitleShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"PageTitleShow\"");

WriteLiteral(">");


                                                                                                                                                 Write(Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-pageTitleShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"PageTitleHide\"");

WriteLiteral(" name=\"PageTitleVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"PageTitleHide\"");

WriteLiteral(" ");


                                                                                          // Negated test, so a false PageTitleShow starts the
                                                                                          // Hide input checked instead.
                                                                                          Write(!Model.PageTitleShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"PageTitleHide\"");

WriteLiteral(">");


                                                                                                                                                 Write(Labels.Hide);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"PageFooterLabel\"");

WriteLiteral(">");


                                          
            #line 27 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                      Write(Labels.PageFooter);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-pageFooterShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"PageFooterShow\"");

WriteLiteral(" name=\"PageFooterVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"PageFooterShow\"");

// Each of the six pairs uses the same scheme: id and value are the flag name plus Show or Hide,
// and the name is the flag name plus Visibility.
WriteLiteral(" ");


                                                                                            // Footer Show is checked only when
                                                                                            // Model.PageFooterShow is true.
                                                                                            Write(Model.PageFooterShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"PageFooterShow\"");

WriteLiteral(">");


                                                                                                                                                 Write(Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-pageFooterShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"PageFooterHide\"");

WriteLiteral(" name=\"PageFooterVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"PageFooterHide\"");

WriteLiteral(" ");


                                                                                            // Footer Hide is checked only when PageFooterShow is
                                                                                            // false, keeping exactly one of the pair selected.
                                                                                            Write(!Model.PageFooterShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"PageFooterHide\"");

WriteLiteral(">");


                                                                                                                                                 Write(Labels.Hide);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"QuestionNameLabel\"");

WriteLiteral(">");


                                           
            #line 36 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                       Write(Labels.QuestionName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-questionNameShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"QuestionNameShow\"");

// QuestionNameVisibility groups this pair apart from the page-level pairs above it.
WriteLiteral(" name=\"QuestionNameVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"QuestionNameShow\"");

WriteLiteral(" ");


                                                                                                
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                                                                  // Question-name Show reflects Model.QuestionNameShow
                                                                                  // directly.
                                                                                  Write(Model.QuestionNameShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"QuestionNameShow\"");

WriteLiteral(">");


                                                                                                                                                     Write(Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-questionNameShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"QuestionNameHide\"");

WriteLiteral(" name=\"QuestionNameVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"QuestionNameHide\"");

WriteLiteral(" ");


                                                                                                
            #line 40 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                                                                  // The negated flag starts Hide checked when question
                                                                                  // names are off.
                                                                                  Write(!Model.QuestionNameShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"QuestionNameHide\"");

WriteLiteral(">");


                                                                                                                                                     Write(Labels.Hide);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"QuestionTextLabel\"");

WriteLiteral(">");


                                          
            #line 45 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                      Write(Labels.QuestionText);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-questionTextShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"QuestionTextShow\"");

// The question-text pair follows the same naming scheme, with QuestionTextVisibility as its group.
WriteLiteral(" name=\"QuestionTextVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"QuestionTextShow\"");

WriteLiteral(" ");


                                                                                                
            #line 47 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                                                                  // Checked when Model.QuestionTextShow is true.
                                                                                  Write(Model.QuestionTextShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"QuestionTextShow\"");

WriteLiteral(">");


                                                                                                                                                    Write(Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-questionTextShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"QuestionTextHide\"");

WriteLiteral(" name=\"QuestionTextVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"QuestionTextHide\"");

WriteLiteral(" ");


                                                                                                
            #line 49 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                                                                  // Checked when QuestionTextShow is false.
                                                                                  Write(!Model.QuestionTextShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"QuestionTextHide\"");

WriteLiteral(">");


                                                                                                                                                    Write(Labels.Hide);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"QuestionTextLabel\"");

WriteLiteral(">");


                                          
            #line 54 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                      Write(Labels.Tooltips);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-tooltipsShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"TooltipsShow\"");

// TooltipsVisibility is the sixth and last radio group in the first column.
WriteLiteral(" name=\"TooltipsVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"TooltipsShow\"");

WriteLiteral(" ");


                                                                                                 
            #line 56 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                                                                      // Tooltips Show reflects Model.TooltipsShow.
                                                                                      Write(Model.TooltipsShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"TooltipsShow\"");

WriteLiteral(">");


                                                                                                                                                        Write(Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-tooltipsShow\"");

WriteLiteral("><input");

WriteLiteral(" id=\"TooltipsHide\"");

WriteLiteral(" name=\"TooltipsVisibility\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"TooltipsHide\"");

WriteLiteral(" ");


                                                                                                 
            #line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                                                                      // Tooltips Hide is checked when TooltipsShow is
                                                                                      // false.
                                                                                      Write(!Model.TooltipsShow ? "checked=\"checked\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"TooltipsHide\"");

WriteLiteral(">");


                                                                                                                                                        Write(Labels.Hide);

            
            #line default
            #line hidden
// Closes the last row, the wrapper and the first column, then opens the second column. The second
// column has no v-moduleExcluded, so only rows that carry the class themselves are covered by it.
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"ProgressBarLabel\"");

WriteLiteral(">");


                                           
            #line 67 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                       Write(Labels.ProgressBar);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <select");

// The select carries an id and a class but no name attribute. A plain form post includes only
// named controls, so its choice reaches the server only through script that reads it by id or
// class.
WriteLiteral(" id=\"ProgressBarDropDownList\"");

WriteLiteral(" class=\"v-progressBarDropdown\"");

WriteLiteral(">\r\n                    <option ");


                        // Model.ProgressBarDropDownList maps 0 to None, 1 to Top, 2 to Bottom and
                        // 3 to Both. Each option runs its own comparison, so at most one is marked
                        // selected. A value outside 0 to 3, for example 5, marks none, and the
                        // browser then shows the first option, None.
                        Write(Model.ProgressBarDropDownList == 0 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
// The option value is the word "None", not the number 0. Code that reads the choice gets a word
// back and must map it to the integer itself.
WriteLiteral(" value=\"None\">");


                                                                                          Write(Labels.None);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option ");


                        // Top is selected only when the stored value is exactly 1.
                        Write(Model.ProgressBarDropDownList == 1 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"Top\">");


                                                                                           Write(Labels.Top);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option ");


                        // Bottom is selected only when the stored value is exactly 2.
                        Write(Model.ProgressBarDropDownList == 2 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"Bottom\">");


                                                                                              Write(Labels.Bottom);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option ");


                        // Both is selected only when the stored value is exactly 3.
                        Write(Model.ProgressBarDropDownList == 3 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"Both\">");


                                                                                             Write(Labels.Both);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                </select>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

// This row carries v-moduleExcluded on its own container, unlike the progress-bar row above it in
// the same column.
WriteLiteral(" class=\"ui-control-container v-moduleExcluded\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" id=\"LanguageSelectorLabel\"");

WriteLiteral(">");


                                                
            #line 78 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
                                       Write(Labels.LanguageSelector);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <select");

// Like the progress-bar select, this one has an id and class but no name, so script must read it
// directly.
WriteLiteral(" id=\"LanguageSelectorDropDownList\"");

WriteLiteral(" class=\"v-languageSelectorDropdown\"");

WriteLiteral(">\r\n                    <option ");


                        // Model.LanguageSelectorDropDownList uses the same 0 to 3 mapping as the
                        // progress bar. An out-of-range value leaves every option unselected, so
                        // the browser shows None.
                        Write(Model.LanguageSelectorDropDownList == 0 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"None\">");


                                                                                                    Write(Labels.None);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option ");


                        // Top is selected only for the value 1.
                        Write(Model.LanguageSelectorDropDownList == 1 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"Top\">");


                                                                                                     Write(Labels.Top);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option ");


                        // Bottom is selected only for the value 2.
                        Write(Model.LanguageSelectorDropDownList == 2 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"Bottom\">");


                                                                                                        Write(Labels.Bottom);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option ");


                        // Both is selected only for the value 3.
                        Write(Model.LanguageSelectorDropDownList == 3 ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(" value=\"Both\">");


                                                                                                       Write(Labels.Both);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                </select>\r\n            </div>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 91 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
        // The back-button row comes from a shared partial, given a model built from the key
        // "BackButton", the current Model.BackButtonDropDownList value and the Labels.BackButton
        // text. Html.Partial returns markup that Write emits in place. The path is an app-relative
        // string, so moving or renaming the partial fails only when the page runs, not at build
        // time.
        Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayPositionControl.cshtml",
            new ButtonDisplayPositionControlModel("BackButton", Model.BackButtonDropDownList, Labels.BackButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 94 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
        // Same partial and model type for the next button. The key "NextButton" must differ from
        // the other rows' keys, since the partial receives it as its first argument.
        Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayPositionControl.cshtml",
            new ButtonDisplayPositionControlModel("NextButton", Model.NextButtonDropDownList, Labels.NextButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 97 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
        // Third use of the button partial, for the quit button, fed from
        // Model.QuitButtonDropDownList.
        Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayPositionControl.cshtml",
            new ButtonDisplayPositionControlModel("QuitButton", Model.QuitButtonDropDownList, Labels.QuitButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("        ");

            
            #line 101 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
        // The shortcut row uses a different partial and an ElementDisplayLocationControlModel. Its
        // key, "SurveyShortcut", is not the model property name ShortcutDropDownList, so anything
        // matching on the key must use this string.
        Write(Html.Partial(@"~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ElementDisplayLocationControl.cshtml",
            new ElementDisplayLocationControlModel("SurveyShortcut", Model.ShortcutDropDownList, Labels.Shortcut)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 104 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_DisplayElementsEditor.cshtml"
        // Print-responses row through the same location partial, fed from
        // Model.PrintResponsesDropDownList with the key "PrintResponsesButton".
        Write(Html.Partial(@"~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ElementDisplayLocationControl.cshtml",
            new ElementDisplayLocationControlModel("PrintResponsesButton", Model.PrintResponsesDropDownList, Labels.PrintResponsesButton)));

            
            #line default
            #line hidden
// Closes the wrapper and the second column, balancing the two opening tags written at the start of
// that column. Without this literal the page's markup would be left unbalanced.
WriteLiteral("\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
