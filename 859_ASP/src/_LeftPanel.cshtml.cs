/*
 * Renders the left panel of the theme editor as HTML. The panel has a title naming the selected
 * theme, a "mobile settings only" checkbox, grouped lists of selectable items, and two zones that
 * host further editor views. Execute writes the markup strictly in document order: WriteLiteral
 * emits fixed text, and Write emits localized labels and model values, so the order of calls is
 * the order of the output. Every selectable entry carries the v-selectItem class and a data-value
 * key, and some also carry v-mobileExcluded. One lookup-table entry is written only when the model
 * enables that feature. The model supplies ThemeName for the title and Theme for the display
 * elements editor at the end.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.Configuration;
using A4Survey.Models;

namespace ASP
{
    /// <summary>
    /// View page typed to TemplateEditorModel. The Model property is therefore a
    /// TemplateEditorModel, and the members read from it here (ThemeName, HasLookupTableFeature,
    /// Theme) must exist on that type.
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_ThemeEditor__LeftPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.TemplateEditorModel>
    {
        /// <summary>
        /// Parameterless constructor with no body. All rendering work happens in Execute, not at
        /// construction.
        /// </summary>
        public _Page_Areas_Home_Views_Shared_ThemeEditor__LeftPanel_cshtml()
        {
        }
        /// <summary>
        /// Gives the view typed access to the running application object by casting
        /// Context.ApplicationInstance to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast is a direct cast, not "as", so it throws InvalidCastException if the
                // current HttpApplication is not a global_asax. It does not quietly return null.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole panel in one pass with no early exit. Model is dereferenced for
        /// ThemeName, HasLookupTableFeature and Theme, so a null model fails with
        /// NullReferenceException partway through, after some markup has already been written. Tags
        /// are opened and closed across separate literal calls, so moving, adding or removing a
        /// call can leave the HTML unbalanced.
        /// </summary>
        public override void Execute()
        {
// The root element is the div with id LeftPane. Its closing tag is written by the last call in
// this method, so everything between belongs inside it.
WriteLiteral("<div");

WriteLiteral(" id=\"LeftPane\"");

WriteLiteral(" class=\"left-panel leftPanel v-leftPanel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                       // Write HTML-encodes plain strings, so a localized label containing markup
                       // characters appears as text rather than as tags.
                       Write(Resources.Labels.CustomizeSelectedTheme);

            
            #line default
            #line hidden
WriteLiteral(" <label>");

            
            #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                      // The theme name goes inside a label element in the
                                                                      // title bar. Because Write encodes it, a name such
                                                                      // as "A<B" shows literally instead of breaking the
                                                                      // markup.
                                                                      Write(Model.ThemeName);

            
            #line default
            #line hidden
// Closes the label and the title div, then opens the left-content area, which holds the items list
// and the editors side by side.
WriteLiteral("</label></div>\r\n    <div");

WriteLiteral(" class=\"left-content leftContent\"");

WriteLiteral(">\r\n        <div");

// This float container, full width and height, wraps both the items list and the editors wrapper.
// Both later close in the same literal call that closes it.
WriteLiteral(" style=\"float:left; width:100%; height:100%;\"");

WriteLiteral(">\r\n            <div");

// The items-list div holds the mobile checkbox and every selectable list. It is closed just before
// the editors wrapper opens.
WriteLiteral(" id=\"items-list\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"options\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"options-checkbox\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"checkbox\"");

// The checkbox has only an id and no name. Its for-linked label below refers to this id, so
// renaming one without the other breaks the click-to-toggle link.
WriteLiteral(" id=\"displayMobileOnly\"");

WriteLiteral(" />\r\n                    </div>\r\n                    <label");

// Matches the checkbox id above, so clicking the label text toggles the checkbox.
WriteLiteral(" for=\"displayMobileOnly\"");

WriteLiteral(" class=\"options-text\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                   // Label text for the checkbox, written between the opening and closing label
                   // tags.
                   Write(Resources.Labels.DisplayMobileSettingsOnly);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"inner\"");

// Opens the inner container and the first unheaded list. That list holds the advanced settings and
// general entries, ahead of the headed sections.
WriteLiteral(">\r\n                    <ul>\r\n                        <li");

// Each entry is identified by the data-value attribute, not by its visible label. The label is
// localized, while the data-value key stays the same in every language.
WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"advancedSettings\"");

WriteLiteral(">");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                        Write(Resources.Labels.AdvancedSettings);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

// The General entry, with key "display", is the only item written with the inEdit class. In the
// initial markup it is the one marked as being edited.
WriteLiteral(" class=\"v-selectItem inEdit\"");

WriteLiteral(" data-value=\"display\"");

WriteLiteral(">");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                        Write(Resources.Labels.General);

            
            #line default
            #line hidden
// Each section is an h3 heading followed by its own ul. Navigation, control, survey and question
// items each get one heading and one list.
WriteLiteral("</li>\r\n                    </ul>\r\n\r\n                    <h3>");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                   // Heading text for the navigation items section, written between the h3 tags.
                   Write(Resources.Labels.NavigationItems);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n                    <ul>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"backButton\"");

WriteLiteral(">");

            
            #line 22 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                      Write(Resources.Labels.EditBackButton);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"navigationBar\"");

WriteLiteral(">");

            
            #line 23 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                         Write(Resources.Labels.EditNavigationBar);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"nextButton\"");

WriteLiteral(">");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditNextButton);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"progressBar\"");

WriteLiteral(">");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                       Write(Resources.Labels.EditProgressBar);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"quitButton\"");

WriteLiteral(">");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditQuitButton);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

// The v-mobileExcluded class is the only thing that sets this entry apart from plain v-selectItem
// entries. Adding or dropping the class is how an item joins or leaves that group.
WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"surveyShortcuts\"");

WriteLiteral(">");

            
            #line 27 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                     Write(Resources.Labels.EditSurveyShortcut);

            
            #line default
            #line hidden
// Closes the navigation list and opens the control items section with its heading.
WriteLiteral("</li>\r\n                    </ul>\r\n\r\n                    <h3>");

            
            #line 30 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                   Write(Resources.Labels.ControlItems);

            
            #line default
            #line hidden
// Control items list. Its entries follow the same pattern: class, data-value, then a localized
// label.
WriteLiteral("</h3>\r\n                    <ul>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"cardSort\"");

WriteLiteral(">");

            
            #line 32 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                   Write(Resources.Labels.EditCardSort);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

// Check box entry, also tagged v-mobileExcluded, like the radio button, text area and edit box
// entries further down.
WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"checkBox\"");

WriteLiteral(">");

            
            #line 33 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                        Write(Resources.Labels.EditCheckBox);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"choiceText\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                         Write(Resources.Labels.EditChoiceText);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"dragDropRanking\"");

WriteLiteral(">");

            
            #line 35 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                              Write(Resources.Labels.EditDragDropRanking);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"dropDown\"");

WriteLiteral(">");

            
            #line 36 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                       Write(Resources.Labels.EditDropDown);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"grid\"");

WriteLiteral(">");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                  Write(Resources.Labels.EditGrid);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n\r\n");

            
            #line 39 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                         // The lookup table entry depends on a model flag. When
                         // HasLookupTableFeature is false, no li is written for it, and the
                         // control list goes straight from grid to the image choice entry.
                         if (Model.HasLookupTableFeature)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            ");

// This entry's opening tag and attributes are written as a single literal rather than piece by
// piece. The resulting markup has the same class and data-value form as its siblings.
WriteLiteral("<li class=\"v-selectItem\" data-value=\"lookupTable\">");

            
            #line 39 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                     Write(Resources.Labels.LookupTable);

            
            #line default
            #line hidden
// Closes the conditional entry. This happens only inside the if block, so its opening and closing
// tags are always written together or not at all.
WriteLiteral("</li>\r\n");

            
            #line 40 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                        }

            
            #line default
            #line hidden
// Resumes the control list after the optional entry. It runs whether or not the lookup table entry
// was written.
WriteLiteral("\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"selectedImageChoice\"");

WriteLiteral(">");

            
            #line 42 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                      Write(Resources.Labels.EditImage);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"selectedImageArea\"");

WriteLiteral(">");

            
            #line 43 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                    Write(Resources.Labels.EditImageArea);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"radioButton\"");

WriteLiteral(">");

            
            #line 44 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                         Write(Resources.Labels.EditRadioButton);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"starRating\"");

WriteLiteral(">");

            
            #line 45 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                      Write(Resources.Labels.EditStarRating);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"textArea\"");

WriteLiteral(">");

            
            #line 46 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditTextArea);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"editBox\"");

WriteLiteral(">");

            
            #line 47 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditEditBox);

            
            #line default
            #line hidden
// Closes the control list and opens the survey items section.
WriteLiteral("</li>\r\n                    </ul>\r\n\r\n                    <h3>");

            
            #line 50 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                   Write(Resources.Labels.SurveyItems);

            
            #line default
            #line hidden
// Survey items list, covering page-level parts such as background, body, footer, header, setup and
// title.
WriteLiteral("</h3>\r\n                    <ul>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"errorMessage\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                    Write(Resources.Labels.EditErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"languageSelector\"");

WriteLiteral(">");

            
            #line 53 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                              Write(Resources.Labels.EditLanguageSelector);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"pageBackground\"");

WriteLiteral(">");

            
            #line 54 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                          Write(Resources.Labels.EditPageBackground);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"body\"");

WriteLiteral(">");

            
            #line 55 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                  Write(Resources.Labels.EditPageBody);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"pageFooter\"");

WriteLiteral(">");

            
            #line 56 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                    Write(Resources.Labels.EditPageFooter);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"pageHeader\"");

WriteLiteral(">");

            
            #line 57 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                    Write(Resources.Labels.EditPageHeader);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"pageSetup\"");

WriteLiteral(">");

            
            #line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                   Write(Resources.Labels.EditPageSetup);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"pageTitle\"");

WriteLiteral(">");

            
            #line 59 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditPageTitle);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"printResponsesButton\"");

WriteLiteral(">");

            
            #line 60 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                    Write(Resources.Labels.PrintResponsesButton);

            
            #line default
            #line hidden
// Closes the survey list and opens the question items section, the last headed group.
WriteLiteral("</li>\r\n                    </ul>\r\n\r\n                    <h3>");

            
            #line 63 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                   Write(Resources.Labels.QuestionItems);

            
            #line default
            #line hidden
// Question items list. The choice list and clear button entries in it carry v-mobileExcluded.
WriteLiteral("</h3>\r\n                    <ul>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"questionBackground\"");

WriteLiteral(">");

            
            #line 65 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                             Write(Resources.Labels.EditQuestionBackground);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"questionBlock\"");

WriteLiteral(">");

            
            #line 66 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                        Write(Resources.Labels.EditQuestionBlockBackground);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"choiceList\"");

WriteLiteral(">");

            
            #line 67 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                        Write(Resources.Labels.EditQuestionChoices);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"questionName\"");

WriteLiteral(">");

            
            #line 68 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditQuestionName);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem\"");

WriteLiteral(" data-value=\"questionText\"");

WriteLiteral(">");

            
            #line 69 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                     Write(Resources.Labels.EditQuestionText);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

WriteLiteral(" class=\"v-selectItem v-mobileExcluded\"");

WriteLiteral(" data-value=\"questionClearButton\"");

WriteLiteral(">");

            
            #line 70 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
                                                                                           Write(Resources.Labels.QuestionClearButton);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                        <li");

// A final li with an empty class and no data-value. Without v-selectItem and a key, it does not
// take the form of the selectable entries above it.
WriteLiteral(" class=\"\"");

// One call closes the question list, the inner container and items-list. It then opens
// editors-wrapper as a sibling of items-list inside the float container.
WriteLiteral("></li>\r\n                    </ul>\r\n                </div>\r\n            </div" +
">\r\n            <div");

// The wrapper holds two zones in order: the editor zone first, then the display zone.
WriteLiteral(" class=\"editors-wrapper \"");

WriteLiteral(">\r\n                <div");

// The editor zone has both an id and the settings-form class, which it shares with the display
// zone below.
WriteLiteral(" id=\"editorZone\"");

WriteLiteral(" class=\"editor-zone settings-form\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 76 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
               // Html.Partial without a model argument passes this view's own data, so the editor
               // panel view receives the same TemplateEditorModel. The result is already HTML, so
               // Write emits it without encoding it again.
               Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/_EditorPanel.cshtml"));

            
            #line default
            #line hidden
// Closes the editor zone and opens the display zone right after it, inside the same wrapper.
WriteLiteral("\r\n                </div>\r\n                ");

WriteLiteral("<div");

WriteLiteral(" id=\"displayZone\"");

// The display zone carries several classes, including settings-form and flex-container.
WriteLiteral(" class=\"display-elements-control settings-form v-displayElementsControl flex" +
"-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 79 "..\..\Areas\Home\Views\Shared\ThemeEditor\_LeftPanel.cshtml"
               // Unlike the editor panel, the display elements editor gets its own model: a
               // GeneralSettingsControlModel built from Model.Theme on every render. A null Model
               // fails here before the partial is rendered.
               Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_DisplayElementsEditor.cshtml", new GeneralSettingsControlModel(Model.Theme)));

            
            #line default
            #line hidden
// Closes, innermost first, the display zone, editors-wrapper, the float container, left-content
// and finally the LeftPane root opened at the start of Execute.
WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</di" +
"v>");

        }
    }
}
#pragma warning restore 1591
