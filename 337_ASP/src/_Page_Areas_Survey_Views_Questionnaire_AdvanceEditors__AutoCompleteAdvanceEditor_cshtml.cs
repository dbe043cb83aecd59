/*
 * Renders the settings editor for an auto-complete question as HTML, reading every value from an
 * AutoCompleteQuestionAdvanceModel and writing it into labelled inputs, rich-text divs and select
 * lists. Execute is the single entry point. It writes fixed markup with WriteLiteral and model
 * values with Write or WriteAttribute, and it picks one of two layouts for the search settings
 * from Model.UseS2. Panels tied to a checkbox start visible or hidden according to the matching
 * model flag, so the first render matches the saved state. Width and size selection and the
 * eliminate-if rules are handed to two partial views at the end.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using ASP;
using Evsano.API.Enums;
using Resources;
using Labels = Resources.Labels;
using TelvoTia.Areas.Survey.Models;
using Evsano.Framework;
using Evsano.Model;

namespace ASP {
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    
    /// <summary>
    /// Strongly typed page whose Model is an AutoCompleteQuestionAdvanceModel. Execute reads Model
    /// from its first value onward and never checks it, so a null model fails at the
    /// Model.ShortText read.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__AutoCompleteAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AutoCompleteQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__AutoCompleteAdvanceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax. The cast throws
        /// InvalidCastException if the application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(base.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the whole editor in one pass, in document order. The outer QuestionDivision div
        /// opened here stays open until the final literal, so every block in between, including
        /// both branches, must be written for the markup to balance.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("    <div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                               // Label text comes from the Labels resources rather than from
                               // literals, so each heading changes with the resource set.
                               Write(Resources.Labels.ShortText);

WriteLiteral("</div>\r\n            <div");

WriteLiteral(" data-name=\"shortText\"");

WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

                                                                                      // Write HTML-encodes the string, so markup stored in
                                                                                      // ShortText shows up as text inside the editable div
                                                                                      // rather than being parsed as elements.
                                                                                      Write(Model.ShortText);

WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                               Write(Resources.Labels.CustomErrorMessage);

WriteLiteral("</div>\r\n            <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

// Unlike ShortText, this div carries an id and the v-translatableSetting class in place of
// v-setting, which sets it apart from the plain settings.
WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

                                                                                                                                        Write(Model.CustomErrorMessage);

WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                               Write(Resources.Labels.InvalidAnswerAsOpenEnd);

WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"InvalidAsOpenEnd\"");

WriteLiteral(" class=\"v-setting v-invalidAsOpenEnd\"");

WriteLiteral(" ");

                                                                                                                         // The checked attribute is written only when
                                                                                                                         // InvalidAsOpenEnd is true. With false the empty
                                                                                                                         // string leaves the checkbox unchecked.
                                                                                                                         Write(Model.InvalidAsOpenEnd ? "checked=\"checked\"" : string.Empty);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-openEndAnswerCodePanel\"");

// Builds the style attribute from a literal "display:" prefix (flag true) and a model-derived
// value (flag false). For example, InvalidAsOpenEnd true gives "display:block" and false gives
// "display:none", so the open-end code panel starts shown only when the checkbox above starts
// checked.
WriteAttribute("style", Tuple.Create(" style=\"", 1086), Tuple.Create("\"", 1146)
, Tuple.Create(Tuple.Create("", 1094), Tuple.Create("display:", 1094), true)
, Tuple.Create(Tuple.Create("", 1102), Tuple.Create<System.Object, System.Int32>(Model.InvalidAsOpenEnd ? "block" : "none"
, 1102), false)
);

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                               Write(Resources.Labels.OpenEndAnswerCode);

WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"OpenEndAnswerCode\"");

WriteLiteral(" class=\"v-setting\"");

// Puts OpenEndAnswerCode into the value attribute as a non-literal part, so it is encoded before
// being placed between the quotes.
WriteAttribute("value", Tuple.Create(" value=\"", 1302), Tuple.Create("\"", 1334)
, Tuple.Create(Tuple.Create("", 1310), Tuple.Create<System.Object, System.Int32>(Model.OpenEndAnswerCode
, 1310), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n");

         // With UseS2 set, the search option and minimum length panels are always rendered without
         // a style attribute, and no ShowDropDown checkbox is written.
         if (Model.UseS2)
        {

WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container v-minSearchLengthPanel\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                                Write(Resources.Labels.SearchOption);

WriteLiteral("</div>\r\n                <select");

WriteLiteral(" data-name=\"searchOption\"");

WriteLiteral(" id=\"searchOption\"");

WriteLiteral(" class=\"v-setting v-searchOption\"");

WriteLiteral(">\r\n                    <option value=\"");

                               // Each option value is the enum member written through Write, and
                               // the selected marker goes only on the option equal to
                               // Model.SearchOption. If none of the three matches, no option is
                               // marked and the browser shows the first one.
                               Write(AutoCompleteSearchOption.StartsWithIgnoreCaseAccent);

WriteLiteral("\" ");

                                                                                                                                        Write(Model.SearchOption == AutoCompleteSearchOption.StartsWithIgnoreCaseAccent ? "selected=\"selected\"" : "");

WriteLiteral(">");

                                                                                                                                                                                                       Write(Resources.Labels.Contains);

WriteLiteral("</option>\r\n                    <option value=\"");

                               Write(AutoCompleteSearchOption.WholeWordIgnoreCaseAccent);

WriteLiteral("\" ");

                                                                                                                                      Write(Model.SearchOption == AutoCompleteSearchOption.WholeWordIgnoreCaseAccent ? "selected=\"selected\"" : "");

WriteLiteral(">");

                                                                                                                                                                                                     Write(Resources.Labels.Exact);

WriteLiteral("</option>\r\n                    <option value=\"");

                               Write(AutoCompleteSearchOption.WholeWordStartsWithIgnoreCaseAccent);

WriteLiteral("\" ");

                                                                                                                                               Write(Model.SearchOption == AutoCompleteSearchOption.WholeWordStartsWithIgnoreCaseAccent ? "selected=\"selected\"" : "");

WriteLiteral(">");

                                                                                                                                                                                                              Write(Resources.Labels.StartsWith);

WriteLiteral("</option> }\r\n                </select>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container v-minSearchLengthPanel\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                                   Write(Resources.Labels.MinSearchLength);

WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting\"");

WriteLiteral(" data-name=\"MinSearchLength\"");

// The MinSearchLength data-name is the same in both branches, so whichever layout renders supplies
// that setting under one name.
WriteAttribute("value", Tuple.Create(" value=\"", 2533), Tuple.Create("\"", 2563)
, Tuple.Create(Tuple.Create("", 2541), Tuple.Create<System.Object, System.Int32>(Model.MinSearchLength
, 2541), false)
);

WriteLiteral(" />\r\n            </div>\r\n");

        }
        else
        {

// Without UseS2 the editor adds a ShowDropDown checkbox. The two panels after it have their
// visibility set inversely to that checkbox.
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                                   Write(Resources.Labels.ShowDropDown);

WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"ShowDropDown\"");

WriteLiteral(" class=\"v-setting v-showDropDown\"");

WriteLiteral(" ");

                                                                                                    // Same conditional attribute pattern as the open-end
                                                                                                    // checkbox: checked is written only when
                                                                                                    // ShowDropDown is true.
                                                                                                    Write(Model.ShowDropDown ? "checked=\"checked\"" : string.Empty);

WriteLiteral(" />\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container v-minSearchLengthPanel\"");

// The inverse mapping: ShowDropDown true gives "display:none" and false gives "display:block".
// With the drop-down on, the search option panel starts hidden.
WriteAttribute("style", Tuple.Create(" style=\"", 2998), Tuple.Create("\"", 3054)
, Tuple.Create(Tuple.Create("", 3006), Tuple.Create("display:", 3006), true)
, Tuple.Create(Tuple.Create("", 3014), Tuple.Create<System.Object, System.Int32>(Model.ShowDropDown ? "none" : "block"
, 3014), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                                   Write(Resources.Labels.SearchOption);

WriteLiteral("</div>\r\n                <select");

WriteLiteral(" data-name=\"searchOption\"");

WriteLiteral(" id=\"searchOption\"");

WriteLiteral(" class=\"v-setting v-searchOption\"");

WriteLiteral(">\r\n                    <option value=\"");

                               Write(AutoCompleteSearchOption.StartsWithIgnoreCaseAccent);

WriteLiteral("\" ");

                                                                                                                                        Write(Model.SearchOption == AutoCompleteSearchOption.StartsWithIgnoreCaseAccent ? "selected=\"selected\"" : "");

WriteLiteral(">");

                                                                                                                                                                                                       Write(Resources.Labels.Contains);

WriteLiteral("</option>\r\n                    <option value=\"");

                               Write(AutoCompleteSearchOption.WholeWordIgnoreCaseAccent);

WriteLiteral("\" ");

                                                                                                                                      Write(Model.SearchOption == AutoCompleteSearchOption.WholeWordIgnoreCaseAccent ? "selected=\"selected\"" : "");

WriteLiteral(">");

                                                                                                                                                                                                     Write(Resources.Labels.Exact);

WriteLiteral("</option>\r\n                    <option value=\"");

                               Write(AutoCompleteSearchOption.WholeWordStartsWithIgnoreCaseAccent);

WriteLiteral("\" ");

                                                                                                                                               Write(Model.SearchOption == AutoCompleteSearchOption.WholeWordStartsWithIgnoreCaseAccent ? "selected=\"selected\"" : "");

WriteLiteral(">");

                                                                                                                                                                                                              Write(Resources.Labels.StartsWith);

WriteLiteral("</option> }\r\n                </select>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container v-minSearchLengthPanel\"");

// Uses the same ShowDropDown expression as the search option panel, so both panels sharing the
// v-minSearchLengthPanel class always start in the same visibility state.
WriteAttribute("style", Tuple.Create(" style=\"", 3943), Tuple.Create("\"", 3999)
, Tuple.Create(Tuple.Create("", 3951), Tuple.Create("display:", 3951), true)
, Tuple.Create(Tuple.Create("", 3959), Tuple.Create<System.Object, System.Int32>(Model.ShowDropDown ? "none" : "block"
, 3959), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                                   Write(Resources.Labels.MinSearchLength);

WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting\"");

WriteLiteral(" data-name=\"MinSearchLength\"");

// Same encoded value attribute as the UseS2 branch, so the stored minimum length appears
// identically in either layout.
WriteAttribute("value", Tuple.Create(" value=\"", 4181), Tuple.Create("\"", 4211)
, Tuple.Create(Tuple.Create("", 4189), Tuple.Create<System.Object, System.Int32>(Model.MinSearchLength
, 4189), false)
);

WriteLiteral(" />\r\n            </div>\r\n");

        }

// Everything from here on is written for both layouts.
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                               Write(Resources.Labels.MaxResults);

WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting\"");

WriteLiteral(" data-name=\"MaxResults\"");

// MaxResults is written as an encoded attribute value in the same way as the other numeric
// settings.
WriteAttribute("value", Tuple.Create(" value=\"", 4454), Tuple.Create("\"", 4479)
, Tuple.Create(Tuple.Create("", 4462), Tuple.Create<System.Object, System.Int32>(Model.MaxResults
, 4462), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

   // Passes the same UseS2 flag that chose the branch above, along with the model's Width and Size
   // and the literal "Medium", into the shared width/size selector partial. Its output is written
   // in place, between the max-results block and the option section.
   Write(Html.Partial("Controls/_WidthSizeSelector", new WidthSizeSelectorModel(Model.UseS2, Model.Width, Model.Size, "Medium")));

WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

       // Renders the eliminate-if partial with the model's EliminateIf object. Its markup lands
       // inside the ui-option-section div opened just before it.
       Write(Html.Partial("Controls/_EliminateIf", Model.EliminateIf));

// Closes the option section and then the QuestionDivision div opened at the top of Execute.
WriteLiteral("\r\n        </div>\r\n    </div>");

        }
    }
}
#pragma warning restore 1591
