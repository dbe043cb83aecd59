/*
 * Renders the editor markup for one question rule whose action either branches to another question
 * or ends the survey, driven by a QuestionBranchRuleModel. Execute writes HTML strictly top to
 * bottom. It first emits a condition area, where two radios choose between a simple choice-based
 * condition and a full logic editor, each filled by a partial view. It then emits an action area,
 * where two radios choose BranchTo or ExitSurvey. Both alternatives in each area are always
 * written; Model.SimpleCondition and the action type only decide which radio is checked and which
 * section carries the hidden class. Stored action properties are read with GetPropertyValue and
 * written into inputs tagged by data-name and the v-actionProperty class.
 */
#pragma warning disable 1591

namespace ASP {
    #line hidden
    using System;
    using System.Text;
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
    
    #line default
    #line hidden
    
    /// <summary>
    /// View page typed to QuestionBranchRuleModel; Model, Html and the Write helpers come from
    /// WebViewPage, and the only member with behaviour is Execute.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__BranchToAndExitSurveyEdition_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.QuestionBranchRuleModel> {
        public _Page_Areas_Survey_Views_Questionnaire_Logic__BranchToAndExitSurveyEdition_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole fragment in one pass and keeps no state between calls; Model and
        /// Model.Action must be non-null, because action.Action is dereferenced before anything is
        /// written.
        /// </summary>
        public override void Execute() {
            
WriteLiteral("\r\n");

            
            #line 6 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
 
    var action = Model.Action;

    // Only BranchTo counts as branching: any other action type, not just ExitSurvey, checks the
    // exit radio and shows the exit section further down.
    var isBranchTo = action.Action == Evsano.API.Enums.QuestionActionType.BranchTo;
    


#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"branch-container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"condition-section v-conditionContent\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"branch-to-header\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"userEnters\"");

WriteLiteral(" name=\"v-actionConditionType\"");

WriteLiteral(" class=\"no-margin\"");

WriteLiteral(" ");

            
            #line 21 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                          // The two radios share the name v-actionConditionType, so at most one
                          // can be checked; exactly one gets checked="checked", taken from
                          // Model.SimpleCondition and its negation.
                          Write(Model.SimpleCondition ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            <label");

WriteLiteral(" for=\"userEnters\"");

WriteLiteral(">");

            
            #line 22 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                      Write(Resources.Labels.IfUserEnters);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"conditionIsMet\"");

WriteLiteral(" name=\"v-actionConditionType\"");

WriteLiteral(" ");

            
            #line 24 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                       // Mirror of the first radio: when SimpleCondition is
                                                                       // false, this "condition is met" option is the
                                                                       // preselected one.
                                                                       Write(!Model.SimpleCondition ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            <label");

WriteLiteral(" for=\"conditionIsMet\"");

WriteLiteral(">");

            
            #line 25 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                           Write(Resources.Labels.IfConditionIsMet);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n        </div>\r\n                \r\n        <div");

// The class list is joined from three fixed names plus a computed part that is either "hidden" or
// empty; the choices section is hidden exactly when the logic section below is visible.
WriteAttribute("class", Tuple.Create(" class=\"", 921), Tuple.Create("\"", 1030)
, Tuple.Create(Tuple.Create("", 929), Tuple.Create("choices-section", 929), true)
, Tuple.Create(Tuple.Create(" ", 944), Tuple.Create("v-conditionItem", 945), true)
, Tuple.Create(Tuple.Create(" ", 960), Tuple.Create("v-questionChoices", 961), true)
, Tuple.Create(Tuple.Create(" ", 978), Tuple.Create<System.Object, System.Int32>(!Model.SimpleCondition ? "hidden" : string.Empty
, 979), false)
);

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 28 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
       // The simple choice picker is delegated to the Logic/_BranchSimpleLogic partial, which
       // receives only SimpleLogicModel and not the whole rule model.
       Write(Html.Partial("Logic/_BranchSimpleLogic", Model.SimpleLogicModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n                \r\n        \r\n        <div");

// Opposite of the choices section: with SimpleCondition true this logic section gets "hidden", so
// the two are never shown together on first render.
WriteAttribute("class", Tuple.Create(" class=\"", 1169), Tuple.Create("\"", 1285)
, Tuple.Create(Tuple.Create("", 1177), Tuple.Create("logic-section", 1177), true)
, Tuple.Create(Tuple.Create(" ", 1190), Tuple.Create("v-conditionItem", 1191), true)
, Tuple.Create(Tuple.Create(" ", 1206), Tuple.Create("v-executionConditionSection", 1207), true)
, Tuple.Create(Tuple.Create(" ", 1234), Tuple.Create<System.Object, System.Int32>(Model.SimpleCondition ? "hidden" : string.Empty
, 1235), false)
);

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 32 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
       // Existing logic is passed on only for a saved action that has an ExecutionCondition;
       // otherwise the partial gets a new empty SkipLogic. For example, NewAction true with a
       // stored condition still yields an empty editor, and NewAction false with a null condition
       // does too.
       Write(Html.Partial("Logic/_LogicEditor", !Model.NewAction && action.ExecutionCondition != null ? action.ExecutionCondition : new Torrira.SAT.DAL.Entities.SkipLogic()));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        \r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"action-section v-actionSection\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"branch-to-header\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
       // Second group of radios, named actionType, chooses what happens once the condition above
       // holds.
       Write(Resources.Labels.Then);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"branchTo\"");

WriteLiteral(" name=\"actionType\"");

// data-displayText carries the localized action name beside the radio, separate from the value
// attribute, which holds the enum member.
WriteLiteral(" data-displayText=\"");

            
            #line 39 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                    Write(Resources.Types.BranchTo);

            
            #line default
            #line hidden
WriteLiteral("\"");

// The value attribute is built from the QuestionActionType.BranchTo enum value, so the submitted
// value tracks the enum rather than the localized label.
WriteAttribute("value", Tuple.Create("\r\n                value=\"", 1809), Tuple.Create("\"", 1862)
, Tuple.Create(Tuple.Create("", 1834), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.QuestionActionType.BranchTo
, 1834), false)
);

WriteLiteral(" ");

            
            #line 39 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                        // Checked when the current action is BranchTo; the
                                                                                        // exit radio below uses the negation, so exactly one
                                                                                        // of the pair is checked.
                                                                                        Write(isBranchTo ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            <label");

WriteLiteral(" for=\"branchTo\"");

WriteLiteral(">");

            
            #line 40 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                          Write(Resources.Labels.GoTo);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\r\n            <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"exitSurvey\"");

WriteLiteral(" name=\"actionType\"");

// The exit option reuses Resources.Types.ExitSurvey both as its display text and, a few lines
// down, as its label, whereas the branch option's label comes from Labels.GoTo.
WriteLiteral(" data-displayText=\"");

            
            #line 42 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                     Write(Resources.Types.ExitSurvey);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("value", Tuple.Create("\r\n                value=\"", 2101), Tuple.Create("\"", 2156)
, Tuple.Create(Tuple.Create("", 2126), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.QuestionActionType.ExitSurvey
, 2126), false)
);

WriteLiteral(" ");

            
            #line 42 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                            // Checked for every action type that is not
                                                                                            // BranchTo, matching the visibility rule of the exit
                                                                                            // section.
                                                                                            Write(!isBranchTo ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            <label");

WriteLiteral(" for=\"exitSurvey\"");

WriteLiteral(">");

            
            #line 43 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                           Write(Resources.Types.ExitSurvey);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n        </div>\r\n                \r\n        <div");

WriteLiteral(" class=\"action-controls\"");

WriteLiteral(">\r\n            <div");

// Branch settings are shown only for BranchTo; for any other type the section is still written
// with the hidden class, so its inputs stay in the page.
WriteAttribute("class", Tuple.Create(" class=\"", 2378), Tuple.Create("\"", 2456)
, Tuple.Create(Tuple.Create("", 2386), Tuple.Create("branch-to-section", 2386), true)
, Tuple.Create(Tuple.Create(" ", 2403), Tuple.Create("v-actionItem", 2404), true)
, Tuple.Create(Tuple.Create(" ", 2416), Tuple.Create<System.Object, System.Int32>(isBranchTo ? string.Empty : "hidden"
, 2417), false)
);

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"BranchTypeValue\"");

WriteLiteral(" data-name=\"Relative\"");

WriteLiteral(" class=\"phantom-element v-actionProperty\"");

// Holds the stored Relative branch property; when none is stored, the literal "ForwardAbsolute" is
// written instead, so the field is never empty on render.
WriteAttribute("value", Tuple.Create(" value=\"", 2577), Tuple.Create("\"", 2661)
, Tuple.Create(Tuple.Create("", 2585), Tuple.Create<System.Object, System.Int32>(action.GetPropertyValue<Evsano.API.Enums.Actions.BranchToProperties>(Evsano.API.Enums.Actions.BranchToProperties.Relative) ?? "ForwardAbsolute"
, 2585), false)
);

WriteLiteral(" />  \r\n\r\n                <div");

WriteLiteral(" class=\"ui-control-container v-requiredField\"");

WriteLiteral(">    \r\n                    <span");

WriteLiteral(" class=\"v-fieldName\"");

WriteLiteral(">");

            
            #line 50 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                   Write(Html.Label("BranchToValue", Resources.Labels.Destination));

            
            #line default
            #line hidden
WriteLiteral("</span>   \r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"BranchToValue\"");

WriteLiteral(" data-name=\"Question\"");

WriteLiteral(" class=\"v-actionProperty v-branchDestination\"");

// The visible text is Model.BranchQuestionText, while data-value below holds
// Model.BranchQuestionValue, so the shown destination and its stored key travel separately.
WriteAttribute("value", Tuple.Create(" value=\"", 2982), Tuple.Create("\"", 3015)
, Tuple.Create(Tuple.Create("", 2990), Tuple.Create<System.Object, System.Int32>(Model.BranchQuestionText
, 2990), false)
);

WriteLiteral(" data-value=\"");

            
            #line 51 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                                                                   Write(Model.BranchQuestionValue);

            
            #line default
            #line hidden
WriteLiteral("\"");

// Html.Raw returns an HtmlString, so the help text is placed in the title attribute without being
// encoded again; the same text feeds the help icon's title just below.
WriteAttribute("title", Tuple.Create(" title=\"", 3056), Tuple.Create("\"", 3118)
, Tuple.Create(Tuple.Create("", 3064), Tuple.Create<System.Object, System.Int32>(Html.Raw(Resources.InlineTexts.BranchDestinationHelp)
, 3064), false)
);

WriteLiteral(" />  \r\n                    <span");

WriteLiteral(" class=\"fa fa-lg fa-question-circle v-inlineHelp\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3200), Tuple.Create("\"", 3262)
, Tuple.Create(Tuple.Create("", 3208), Tuple.Create<System.Object, System.Int32>(Html.Raw(Resources.InlineTexts.BranchDestinationHelp)
, 3208), false)
);

WriteLiteral("></span>       \r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">                \r\n                    <span>");

            
            #line 57 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                     Write(Html.Label("AutoCleanValue", Resources.Labels.AutoClean));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"AutoCleanValue\"");

WriteLiteral(" data-name=\"AutoClean\"");

WriteLiteral(" class=\"v-actionProperty\"");

WriteLiteral(" \r\n                        ");

            
            #line 59 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                   // Convert.ToBoolean turns the stored AutoClean value into the checkbox state; a
                   // null value gives false, "true" or "false" in any letter case parse, and other
                   // text throws FormatException, which stops rendering.
                   Write(Convert.ToBoolean(action.GetPropertyValue<Evsano.API.Enums.Actions.BranchToProperties>(Evsano.API.Enums.Actions.BranchToProperties.AutoClean)) ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral("  />                                                \r\n                </div>\r\n" +
"            </div>\r\n\r\n");
            
            #line 67 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
               // The disposition is read here, before the exit section is written, because every
               // option below compares against it to choose the one to preselect.
               var dispositionCode = action.GetPropertyValue<Evsano.API.Enums.Actions.ExitSurveyProperties>(Evsano.API.Enums.Actions.ExitSurveyProperties.DispositionCode); 

                int disposition;

                // A missing or empty code falls back to 1 so that some value is always available
                // to compare against the options.
                if (string.IsNullOrEmpty(dispositionCode))
                {
                    disposition = 1;
                }
                else {
                    // byte.Parse accepts only whole numbers from 0 to 255; other text throws
                    // FormatException or OverflowException and rendering stops. The byte result is
                    // then widened into the int disposition.
                    disposition = byte.Parse(dispositionCode);
                }
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

// Exit settings are visible only when the action is not BranchTo; this mirrors the branch section
// so that exactly one of the two is shown.
WriteAttribute("class", Tuple.Create(" class=\"", 4074), Tuple.Create("\"", 4154)
, Tuple.Create(Tuple.Create("", 4082), Tuple.Create("exit-survey-section", 4082), true)
, Tuple.Create(Tuple.Create(" ", 4101), Tuple.Create("v-actionItem", 4102), true)
, Tuple.Create(Tuple.Create(" ", 4114), Tuple.Create<System.Object, System.Int32>(isBranchTo ? "hidden" : string.Empty
, 4115), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">                        \r\n                    <span>");

            
            #line 76 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                     Write(Html.Label("ExitStatusValue", Resources.Labels.SurveyResult));

            
            #line default
            #line hidden
WriteLiteral("</span>                            \r\n                    <select");

WriteLiteral(" id=\"ExitStatusValue\"");

WriteLiteral(" data-name=\"Status\"");

WriteLiteral(" class=\"v-actionProperty v-exitSurveyStatus\"");

WriteLiteral(">\r\n                        <option");

// Each option's value comes from the DispositionCode member's ToValueString(), while selection
// further down compares disposition with the member cast to int, so the two must stand for the
// same code for the stored choice to be reselected.
WriteAttribute("value", Tuple.Create(" value=\"", 4503), Tuple.Create("\"", 4553)
, Tuple.Create(Tuple.Create("", 4511), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.DispositionCode.ScreenedOut.ToValueString()
, 4511), false)
);

WriteLiteral(" ");

            
            #line 79 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                          // Only an option whose code equals disposition gets
                                                                                          // selected="selected"; if none matches, the browser
                                                                                          // shows the first option, ScreenedOut.
                                                                                          Write(disposition == (int)Evsano.API.Enums.DispositionCode.ScreenedOut ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 80 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                       // The option text is looked up in the Types resources by the enum member's
                       // name; ResourceManager.GetString returns null for a missing key, and
                       // writing null outputs nothing, so the option would show blank.
                       Write(Resources.Types.ResourceManager.GetString(Evsano.API.Enums.DispositionCode.ScreenedOut.ToString()));

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 4794), Tuple.Create("\"", 4846)
, Tuple.Create(Tuple.Create("", 4802), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.DispositionCode.Completed.ToValueString()
, 4802), false)
);

WriteLiteral(" ");

            
            #line 81 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                    Write(disposition == (int)Evsano.API.Enums.DispositionCode.Completed ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 82 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                       Write(Resources.Types.ResourceManager.GetString(Evsano.API.Enums.DispositionCode.Completed.ToString()));

            
            #line default
            #line hidden
WriteLiteral("</option>   \r\n                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 5094), Tuple.Create("\"", 5145)
, Tuple.Create(Tuple.Create("", 5102), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.DispositionCode.OutOfQuota.ToValueString()
, 5102), false)
);

WriteLiteral(" ");

            
            #line 83 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                    Write(disposition == (int)Evsano.API.Enums.DispositionCode.OutOfQuota ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 84 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                       Write(Resources.Types.ResourceManager.GetString(Evsano.API.Enums.DispositionCode.OutOfQuota.ToString()));

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 5388), Tuple.Create("\"", 5440)
, Tuple.Create(Tuple.Create("", 5396), Tuple.Create<System.Object, System.Int32>(Evsano.API.Enums.DispositionCode.Partial.ToValueString()
, 5396), false)
);

WriteLiteral(" ");

            
            #line 85 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                    Write(disposition == (int)Evsano.API.Enums.DispositionCode.Partial ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 86 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                       Write(Resources.Types.ResourceManager.GetString(Evsano.API.Enums.DispositionCode.Partial.ToString()));

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    </select> \r\n                </div>\r\n\r\n        " +
"        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">                                         \r\n                    <span>");

            
            #line 91 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                     // The exit URL is edited in a div rather than an input, and it carries the
                     // same v-actionProperty class and a data-name as the other property fields.
                     Write(Html.Label("ExitUrlValue", Resources.Labels.RedirectToURL));

            
            #line default
            #line hidden
WriteLiteral("</span>    \r\n                    <div");

WriteLiteral(" id=\"ExitUrlValue\"");

WriteLiteral(" data-name=\"ExitUrl\"");

WriteLiteral(" class=\"exit-url v-actionProperty v-url v-variablePiping editable\"");

WriteLiteral(">");

            
            #line 92 "..\..\..\..\..\Areas\Survey\Views\Questionnaire\Logic\_BranchToAndExitSurveyEdition.cshtml"
                                                                                                                // The stored ExitUrl is wrapped in Html.Raw and so
                                                                                                                // written without HTML encoding; when no URL is
                                                                                                                // stored, an empty string is written and the div
                                                                                                                // starts empty.
                                                                                                                Write(Html.Raw(action.GetPropertyValue<Evsano.API.Enums.Actions.ExitSurveyProperties>(Evsano.API.Enums.Actions.ExitSurveyProperties.ExitUrl) ?? string.Empty));

            
            #line default
            #line hidden
// Closes the exit section, the action controls, the action section and the outer branch-container;
// this is the last output of Execute.
WriteLiteral("</div>                \r\n                </div>\r\n            </div>\r\n        </di" +
"v>\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
