/*
 * Builds the questionnaire settings page for a `SettingsQuestionnaireModel` inside the shared
 * settings layout. `Execute` writes the page top to bottom: first a hidden questionnaire id, then
 * a column of flex-section blocks. Each block has a localized title and its editor. The
 * randomization and shortcut blocks are delegated to partial views that get the same model. The
 * other blocks are built here: progress-bar start and end questions, the quit button's action with
 * a branch target, the auto-advance mode, and two variable pickers. Every input gets a read-only
 * flag from `Model.IsReadonly`; the two variable pickers are also read-only when
 * `Model.CanReadPII` is false.
 */
namespace ASP {
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using A4Survey.Helpers;
    
    /// <summary>
    /// A view page typed to `SettingsQuestionnaireModel`, so `Model` and the lambda expressions
    /// passed to the `Html` helpers are checked against that class's members.
    /// </summary>
    public class _Page_Areas_Survey_Views_Settings_Questionnaire_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SettingsQuestionnaireModel> {
        public _Page_Areas_Survey_Views_Settings_Questionnaire_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to `global_asax`; the cast throws
        /// `InvalidCastException` if the application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Output order is exactly statement order. `WriteLiteral` emits markup unchanged, while
        /// `Write` HTML-encodes plain strings and passes `IHtmlString` helper results through as
        /// markup.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 3 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
  
    // `Layout` is read only after `Execute` finishes, so this body is placed into the settings
    // layout rather than written as a standalone page.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutSettings.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 8 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
// Carries `QuestionnaireId` as a hidden input so it goes back with any submitted form that
// contains this markup.
Write(Html.HiddenFor(x => x.QuestionnaireId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <div");

WriteLiteral(" class=\"editorPage flex-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 11 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            // Resource strings go through `Write`, so any `<` or `&` in a
                            // translation is encoded rather than read as markup.
                            Write(Resources.Titles.RandomizeBlocks);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content v-dynamicGridEditorContainer blockRandomizationContent\"");

WriteLiteral(">\r\n");

            
            #line 13 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                 // `RenderPartial` returns nothing and writes straight into the output at this
                 // point, which is why it is not wrapped in `Write`. It passes the whole model, so
                 // the randomization editor can read any settings field.
                 Html.RenderPartial("Controls/_RandomizationEditor", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            Write(Resources.Titles.SurveyShortcuts);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content v-dynamicGridEditorContainer surveyShortcutContent\"");

WriteLiteral(">\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                 // Same pattern as the randomization block: the shortcut editor partial writes its
                 // own markup here and receives the full model.
                 Html.RenderPartial("Controls/_ShortcutEditor", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 27 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            Write(Resources.Titles.SurveyProgressionBar);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content surveyProgressionContent\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 29 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
           // The start question is edited through two expressions on `ProgressionStartQuestion`:
           // `Name` feeds the visible autocomplete and `Id` is the second bound value. If
           // `IsReadonly` is true, the `readonly` attribute is added alongside the
           // `h-questionsAutocomplete` class.
           Write(Html.SectionAutoCompleteFor(model => model.ProgressionStartQuestion.Name, model => model.ProgressionStartQuestion.Id, Resources.InlineTexts.ProgressBarStartQuestionInfo, Html.GetHtmlAttributes("h-questionsAutocomplete", @readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 32 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
           // Mirrors the start-question field for `ProgressionEndQuestion`, with its own info text
           // and the same class and read-only rule.
           Write(Html.SectionAutoCompleteFor(model => model.ProgressionEndQuestion.Name, model => model.ProgressionEndQuestion.Id, Resources.InlineTexts.ProgressBarEndQuestionInfo, Html.GetHtmlAttributes("h-questionsAutocomplete", @readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 33 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                      // The only error slot for the progress bar sits after both
                                      // fields and is keyed to `ProgressionStartQuestion`. Any
                                      // error registered under that key, including one about the
                                      // pair, shows here once.
                                      Write(Html.ValidationMessageFor(model => model.ProgressionStartQuestion));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 38 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            Write(Resources.Titles.QuitButtonBehavior);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content surveyShortcutContent\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 41 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                    // The label is tied to `QuitButtonIsExitSurvey` but shows the
                                    // `Action` resource text instead of the property's display
                                    // name.
                                    Write(Html.LabelFor(model => model.QuitButtonIsExitSurvey, Resources.Labels.Action));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <div>\r\n                            <label>");

            
            #line 43 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                              // Both radios bind to the boolean `QuitButtonIsExitSurvey`, so only
                              // one can match the current value. When it is true, this first radio
                              // (the default option) is the checked one.
                              Write(Html.RadioButtonFor(model => model.QuitButtonIsExitSurvey, true, Html.GetHtmlAttributes(@readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 43 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                                                                                                                                    Write(Resources.Labels.Default);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"v-disableableParentGroup\"");

WriteLiteral(">\r\n                            <label");

WriteLiteral(" class=\"inlineFieldLabel\"");

WriteLiteral(">");

            
            #line 45 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                     // The `false` radio chooses branching. It carries the
                                     // `h-toggleDisableableSection` class and sits inside the
                                     // `v-disableableParentGroup` wrapper with the
                                     // `h-disableableSection` block below, which groups it with
                                     // the branch-target inputs.
                                     Write(Html.RadioButtonFor(model => model.QuitButtonIsExitSurvey, false, Html.GetHtmlAttributes("h-toggleDisableableSection h-quitButtonAction", @readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 45 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                                                                                                                                                                                                              Write(Resources.Labels.BranchToSelected);

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n                            <div");

WriteLiteral(" class=\"inlineField h-disableableSection\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 47 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                           // The branch target's `Name` is shown in an autocomplete text box,
                           // while its `Id` is written as a hidden field just below. Both are
                           // named under `QuitButtonBranchToQuestion`, so a post can rebuild that
                           // object from the two inputs.
                           Write(Html.TextBoxFor(x => x.QuitButtonBranchToQuestion.Name, Html.GetHtmlAttributes("h-questionsAutocomplete", @readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 48 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                           Write(Html.HiddenFor(x => x.QuitButtonBranchToQuestion.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 49 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                                 // Errors for the whole `QuitButtonBranchToQuestion`
                                                 // object appear next to the branch fields, inside
                                                 // the same section as the inputs.
                                                 Write(Html.ValidationMessageFor(model => model.QuitButtonBranchToQuestion));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"clear\"");

// This literal closes the quit-button block and its wrappers, then opens the next flex-section, so
// the markup nesting stays balanced across the split literals.
WriteLiteral("></div>\r\n                        </div>\r\n                    </div>\r\n                </" +
"div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 55 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            Write(Resources.Titles.AutoAdvance);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content surveyShortcutContent\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 58 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                    // The label points at `SurveyAutoAdvanceMode` and shows the
                                    // `SurveyAutoAdvance` resource text.
                                    Write(Html.LabelFor(model => model.SurveyAutoAdvanceMode, Resources.Labels.SurveyAutoAdvance));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <div>\r\n                            <label>");

            
            #line 60 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                              // Three radios share `SurveyAutoAdvanceMode`, one for each of
                              // `ByBlock`, `Enabled` and `Disabled`. The radio whose value matches
                              // the model's current mode is rendered checked; for example,
                              // `Enabled` checks only the second one.
                              Write(Html.RadioButtonFor(model => model.SurveyAutoAdvanceMode, Evsano.API.Settings.SurveyAutoAdvanceModes.ByBlock, Html.GetHtmlAttributes(@readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 60 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                                                                                                                                                                     Write(Resources.Labels.EnableByBlockSetting);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        </div>\r\n                        <div>\r\n               " +
"             <label>");

            
            #line 63 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                              // Second option of the auto-advance group; it gets the same
                              // read-only flag as the other two.
                              Write(Html.RadioButtonFor(model => model.SurveyAutoAdvanceMode, Evsano.API.Settings.SurveyAutoAdvanceModes.Enabled, Html.GetHtmlAttributes(@readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 63 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                                                                                                                                                                             Write(Resources.Labels.EnableForSurvey);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        </div>\r\n                        <div>\r\n               " +
"             <label>");

            
            #line 66 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                              // Third option of the auto-advance group, bound to `Disabled`.
                              Write(Html.RadioButtonFor(model => model.SurveyAutoAdvanceMode, Evsano.API.Settings.SurveyAutoAdvanceModes.Disabled, Html.GetHtmlAttributes(@readonly: Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 66 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                                                                                                                                                                             Write(Resources.Labels.DisableForSurvey);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        </div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 72 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            // Heading for the block that picks which variables hold personally
                            // identifiable information.
                            Write(Resources.Titles.PersonallyIdentifiableInformation);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content surveyProgressionContent\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 74 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
           // The read-only flag here is `!Model.CanReadPII || Model.IsReadonly`. A user with
           // `CanReadPII` false but `IsReadonly` false still gets a read-only picker; only when
           // both allow it is the field editable.
           Write(Html.SectionAutoCompleteFor(model => model.PIIVariables, "Variables", Resources.Labels.SetVariables, htmlAttributes: Html.GetHtmlAttributes("h-piiVariablesMultiselect", @readonly: !Model.CanReadPII || Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 75 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
           // A hidden input bound to the same `PIIVariables` property is written next to the
           // picker, so the page holds that property's value in two inputs.
           Write(Html.HiddenFor(x => x.PIIVariables));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 76 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                      // Errors keyed to `PIIVariables` appear under the picker.
                                      Write(Html.ValidationMessageFor(model => model.PIIVariables));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"flex-section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sectionTitle\"");

WriteLiteral(">");

            
            #line 81 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                            Write(Resources.Titles.ViewResponsesOptions);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content surveyProgressionContent\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 83 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
           // The excluded-variables picker for the view-responses options uses the same rule as
           // the PII picker: it is read-only whenever PII reading is not allowed or the page is
           // read-only.
           Write(Html.SectionAutoCompleteFor(model => model.ViewResponsesExcludedVariables, "Variables", Resources.Labels.ExcludedVariables, htmlAttributes: Html.GetHtmlAttributes("h-viewResponsesExcludedVariableAuto", @readonly: !Model.CanReadPII || Model.IsReadonly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 84 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
           // As with `PIIVariables`, a hidden input bound to `ViewResponsesExcludedVariables` sits
           // beside its picker.
           Write(Html.HiddenFor(x => x.ViewResponsesExcludedVariables));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 85 "..\..\Areas\Survey\Views\Settings\Questionnaire.cshtml"
                                      Write(Html.ValidationMessageFor(model => model.ViewResponsesExcludedVariables));

            
            #line default
            #line hidden
// Closes the last section and the outer `editorPage` container, which every block above was
// written inside.
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n");

        }
    }
}
#pragma warning restore 1591
