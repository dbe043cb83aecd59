/*
 * Renders the HTML fragment for a timer question's advanced settings, filling every field from the
 * TimerQuestionAdvanceModel held in Model. Execute emits fixed markup through WriteLiteral and
 * dynamic values through Write, so the output follows the exact order of the calls. Every control
 * carries a data-name equal to the model property it shows, plus a v-setting or
 * v-translatableSetting class. A select option is marked selected when its value equals the
 * model's, and enum options write the enum cast to byte as their value. Every section is always
 * written, with nothing left out by condition; only class names such as v-timerDisplayMessage set
 * the sections apart.
 */
using System;

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Security;
    using System.Web.Profile;
    using System.ComponentModel.DataAnnotations;
    using TelvoTia;
    using Evsano.API.Enums;
    using Evsano.API.Settings;
    using Evsano.Resources;

    /// <summary>
    /// Page class whose Model property is typed as TimerQuestionAdvanceModel, so each Model.X below
    /// reads from that model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TimerAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TimerQuestionAdvanceModel>
    {
        /// <summary>
        /// Nothing to set up here; all output is produced in Execute.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__TimerAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole fragment top to bottom with no branches, so every field and option
        /// appears on each render whatever the model holds.
        /// </summary>
        public override void Execute()
        {

WriteLiteral("\r\n");


// Opens the QuestionDivision wrapper, which is closed only by the last WriteLiteral, so every
// section in between must keep its tags balanced.
WriteLiteral("<div id=\"QuestionDivision\">\r\n\r\n    <div class=\"ui-control-container\">\r\n        <div class=\"label\">");


            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      // Label text comes from the Resources.Labels property rather than being
                      // written into the markup.
                      Write(Resources.Labels.FirstClickVariableName);

            
            #line default
            #line hidden
// The literal deliberately ends inside an open value attribute; the next Write supplies the value
// and the following literal starts with the closing quote, so the three calls must stay in this
// order.
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"FirstClickVariableName\" class=\"v-sett" +
"ing\" value=\"");


                                                                                      // Fills the value attribute of the first-click
                                                                                      // variable-name input with the model's current
                                                                                      // setting.
                                                                                      Write(Model.FirstClickVariableName);

            
            #line default
            #line hidden
// Closes the first input and its container, then opens the last-click block in the same
// label-then-input pattern.
WriteLiteral("\" />\r\n    </div>\r\n    <div class=\"ui-control-container\">\r\n        <div class=\"" +
"label\">");


            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.LastClickVariableName);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"LastClickVariableName\" class=\"v-sett" +
"ing\" value=\"");


                                                                                     // Current last-click variable name, placed between
                                                                                     // the open quote above and the closing quote below.
                                                                                     Write(Model.LastClickVariableName);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n    </div>\r\n    <div class=\"ui-control-container\">\r\n        <div class=\"" +
"label\">");


            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.ClickCountVariableName);

            
            #line default
            #line hidden
// Input for the click-count variable name; the string is split across two literals only for
// length, and joins into one class value.
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"ClickCountVariableName\" class=\"v-s" +
"etting\" value=\"");


                                                                                      // Current click-count variable name placed into the
                                                                                      // value attribute.
                                                                                      Write(Model.ClickCountVariableName);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n    </div>\r\n    <div class=\"ui-control-container\">\r\n        <div class=\"" +
"label\">");


            
            #line 30 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.TotalTimeVariableName);

            
            #line default
            #line hidden
// Input for the total-time variable name, built in the same label, open-quote, value, close-quote
// sequence.
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"TotalTimeVariableName\" class=\"v-set" +
"ting\" value=\"");


                                                                                     // Current total-time variable name.
                                                                                     Write(Model.TotalTimeVariableName);

            
            #line default
            #line hidden
// Closes the variable-name block and draws a divider before the timing and action settings.
WriteLiteral("\" />\r\n    </div>\r\n\r\n    <div class=\"item-divider\"></div>\r\n\r\n    <div class=\"ui" +
"-control-container\">\r\n        <div class=\"label\">");


            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.TimeFormat);

            
            #line default
            #line hidden
// Opens the TimeFormat select, whose three options are fixed strings rather than enum values.
WriteLiteral("</div>\r\n        <div class=\"field\">\r\n            <select data-name=\"TimeFormat" +
"\" class=\"v-setting\">\r\n                <option value=\"hh:mm:ss\" ");


                                                  // Uses string ==, an exact case-sensitive match: a
                                                  // model value of "HH:MM:SS" or null matches none of
                                                  // the three options, so no option is marked
                                                  // selected.
                                                  Write(Model.TimeFormat == "hh:mm:ss" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
// Verbatim string, so the doubled quotes write single quote characters around hh-mm-ss.
WriteLiteral(@">hh:mm:ss</option>
                <option value=""hh-mm-ss"" ");


                                    // Marks the dash-separated format as selected only on an exact
                                    // match.
                                    Write(Model.TimeFormat == "hh-mm-ss" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">hh-mm-ss</option>\r\n                <option value=\"hhmmss\" ");


                                  // Marks the unseparated format as selected only on an exact
                                  // match.
                                  Write(Model.TimeFormat == "hhmmss" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
// Closes the select and its field and container, then opens the SecondToAction block.
WriteLiteral(@">hhmmss</option>
            </select>
        </div>
    </div>  

    <div class=""ui-control-container"">
        <div class=""label"">");


            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.SecondToAction);

            
            #line default
            #line hidden
// Besides v-setting, this input carries the v-validatePositiveInt class, which sets it apart from
// the other text inputs.
WriteLiteral(@"</div>
        <input type=""text"" data-name=""SecondToAction"" class=""v-setting v-validatePositiveInt"" value=""");


                                                                                                // Writes SecondToAction in its string form into the
                                                                                                // value attribute.
                                                                                                Write(Model.SecondToAction);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n    </div>\r\n    <div class=\"ui-control-container\">\r\n        <div class=" +
"\"label\">");


            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.Action);

            
            #line default
            #line hidden
// Action select; its h-timerAction class sets it apart from the other v-setting selects.
WriteLiteral("</div>\r\n        <select data-name=\"Action\" class=\"v-setting h-timerAction\">\r\n    " +
"        <option value=\"");


                                     // Casting to byte makes the option value the enum's number,
                                     // not its name, so whatever reads this select gets a number.
                                     Write((byte)TimerAction.None);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                                    // Compares enum values directly; exactly one option
                                                    // can match, because each one tests a different
                                                    // TimerAction member.
                                                    Write(Model.Action == TimerAction.None ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                       // Visible option text comes from resources, while
                                                                                                       // the value stays numeric, so the two can differ
                                                                                                       // without affecting the stored setting.
                                                                                                       Write(Resources.Labels.None);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n            <option value=\"");


                                     // Numeric value for the EnableNavigation action.
                                     Write((byte)TimerAction.EnableNavigation);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                                                // Selected when the model's Action is
                                                                // EnableNavigation.
                                                                Write(Model.Action == TimerAction.EnableNavigation ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                       Write(Resources.Labels.EnableNavigation);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n            <option value=\"");


                                     // Numeric value for the AutoAdvance action.
                                     Write((byte)TimerAction.AutoAdvance);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                                            // Selected when the model's Action is AutoAdvance.
                                                            Write(Model.Action == TimerAction.AutoAdvance ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                        Write(Resources.Labels.AutoAdvance);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n            <option value=\"");


                                     // Numeric value for the DisplayMessage action.
                                     Write((byte)TimerAction.DisplayMessage);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                                                 // Selected when the model's Action is
                                                                 // DisplayMessage.
                                                                 Write(Model.Action == TimerAction.DisplayMessage ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                               Write(Resources.Labels.DisplayMessage);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n            <option value=\"");


                                     // Numeric value for the TerminateSurvey action, the last
                                     // option in this select.
                                     Write((byte)TimerAction.TerminateSurvey);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                                                   // Selected when the model's Action is
                                                                   // TerminateSurvey.
                                                                   Write(Model.Action == TimerAction.TerminateSurvey ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                   Write(Resources.Labels.TerminateSurvey);

            
            #line default
            #line hidden
// Closes the Action select; the ActionMessage container that follows is always written and is set
// apart only by its v-timerDisplayMessage class.
WriteLiteral("</option>\r\n        </select>\r\n    </div>\r\n\r\n    <div class=\"ui-control-conta" +
"iner v-timerDisplayMessage\">\r\n        <div class=\"label\">");


            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.ActionMessage);

            
            #line default
            #line hidden
// ActionMessage uses v-translatableSetting instead of v-setting, which is the class that
// distinguishes it from the plain settings above.
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"ActionMessage\" class=\"v-translatabl" +
"eSetting\" value=\"");


                                                                                          // Current action message text placed into the value
                                                                                          // attribute.
                                                                                          Write(Model.ActionMessage);

            
            #line default
            #line hidden
// Opens the v-timerTerminationAction wrapper, which holds both the disposition select and the
// termination action select.
WriteLiteral("\" />\r\n    </div>\r\n\r\n    <div class=\"v-timerTerminationAction\">\r\n        <div cla" +
"ss=\"ui-control-container\">\r\n            <div class=\"label\">");


            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                          Write(Resources.Labels.TerminateSurveyActionDisposition);

            
            #line default
            #line hidden
// Disposition select with three DispositionCode options, each written as its byte value.
WriteLiteral("</div>\r\n            <select data-name=\"TerminateSurveyActionDisposition\" class=" +
"\"v-setting\">\r\n                <option value=\"");


                                         // Numeric value for the Completed disposition.
                                         Write((byte)DispositionCode.Completed);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                    // Selected when the model's disposition is Completed.
                                    Write(Model.TerminateSurveyActionDisposition == DispositionCode.Completed ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                Write(Resources.Labels.Completed);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option value=\"");


                                         // Numeric value for the Interrupted disposition.
                                         Write((byte)DispositionCode.Interrupted);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                    // Selected when the model's disposition is Interrupted.
                                    Write(Model.TerminateSurveyActionDisposition == DispositionCode.Interrupted ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                       Write(Resources.Labels.Interrupted);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option value=\"");


                                         // Numeric value for the ScreenedOut disposition.
                                         Write((byte)DispositionCode.ScreenedOut);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                    Write(Model.TerminateSurveyActionDisposition == DispositionCode.ScreenedOut ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                        // The label reads Labels.ScreenOut, while the enum
                                                                                                                                                        // member it stands for is ScreenedOut.
                                                                                                                                                        Write(Resources.Labels.ScreenOut);

            
            #line default
            #line hidden
// Closes the disposition select and opens the termination action block inside the same wrapper.
WriteLiteral("</option>\r\n            </select>\r\n        </div>\r\n        <div class=\"ui-contr" +
"ol-container\">\r\n            <div class=\"label\">");


            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                          Write(Resources.Labels.TerminateSurveyAction);

            
            #line default
            #line hidden
// Termination action select, set apart by its h-timerTerminateAction class.
WriteLiteral("</div>\r\n            <select data-name=\"TerminateSurveyAction\" class=\"v-setting h-" +
"timerTerminateAction\">\r\n                <option value=\"");


                                         // Numeric value of TerminationActions.None, a different
                                         // enum from the TimerAction used above.
                                         Write((byte)TerminationActions.None);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                    Write(Model.TerminateSurveyAction == TerminationActions.None ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                              // Option labels in this select come from
                                                                                                                                              // Resources.Types rather than Resources.Labels.
                                                                                                                                              Write(Resources.Types.TerminationActionsNone);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option value=\"");


                                         // Numeric value for the DisplayMessage termination
                                         // action.
                                         Write((byte)TerminationActions.DisplayMessage);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                    Write(Model.TerminateSurveyAction == TerminationActions.DisplayMessage ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                              Write(Resources.Types.TerminationActionsDisplayMessage);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option value=\"");


                                         // Numeric value for the RedirectToUrl termination action.
                                         Write((byte)TerminationActions.RedirectToUrl);

            
            #line default
            #line hidden
WriteLiteral("\" ");


                                    // Selected when the model's termination action is
                                    // RedirectToUrl.
                                    Write(Model.TerminateSurveyAction == TerminationActions.RedirectToUrl ? "selected=\"selected\"" : string.Empty );

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                               Write(Resources.Types.TerminationActionsRedirectToUrl);

            
            #line default
            #line hidden
// Closes the select and the termination wrapper, then opens the termination message container with
// its v-timerTerminateSurveyMessage class.
WriteLiteral("</option>\r\n            </select>\r\n        </div>\r\n    </div>\r\n\r\n    <div class" +
"=\"ui-control-container v-timerTerminateSurveyMessage\">\r\n        <div class=\"lab" +
"el\">");


            
            #line 77 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.TerminateSurveyActionMessage);

            
            #line default
            #line hidden
// The termination message is a translatable setting, like ActionMessage.
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"TerminateSurveyActionMessage\" class" +
"=\"v-translatableSetting\" value=\"");


                                                                                                  Write(Model.TerminateSurveyActionMessage);

            
            #line default
            #line hidden
// Opens the redirect URL container, set apart by its v-timerTerminateSurveyURL class.
WriteLiteral("\" />\r\n    </div>\r\n\r\n    <div class=\"ui-control-container v-timerTerminateSurvey" +
"URL\">\r\n        <div class=\"label\">");


            
            #line 80 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_TimerAdvanceEditor.cshtml"
                      Write(Resources.Labels.TerminateSurveyActionURL);

            
            #line default
            #line hidden
// The URL input is also marked v-translatableSetting, not v-setting.
WriteLiteral("</div>\r\n        <input type=\"text\" data-name=\"TerminateSurveyActionURL\" class=\"v-" +
"translatableSetting\" value=\"");


                                                                                                // Current termination redirect URL placed into the
                                                                                                // value attribute.
                                                                                                Write(Model.TerminateSurveyActionURL);

            
            #line default
            #line hidden
// Closes the last input and container, then the QuestionDivision wrapper opened at the start.
WriteLiteral("\" />\r\n    </div>\r\n\r\n</div>\r\n\r\n");


        }
    }
}
