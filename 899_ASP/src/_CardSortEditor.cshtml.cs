/*
 * Renders the editing panels for three survey question kinds (card sort, slider and image area) as
 * HTML, with each page typed to its own question model. Every Execute call writes the same
 * two-column layout. A main-content column holds the basic question fields, the type-specific
 * editors and the advanced section. An options column follows and ends with the common actions.
 * Most markup comes from shared partial views, each handed one sub-object of the model, so the
 * pages mainly fix the order, the wrapping markup and which pieces appear; only the slider page
 * branches on model values.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace ASP {
    
    
    /// <summary>
    /// Card sort editor page. Execute reads Model's properties directly, so the model passed in
    /// must be non-null or rendering stops with a NullReferenceException before any partial runs.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__CardSortEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CardSortQuestionModel> {
        
        #line hidden
        
        public _Page_Areas_Survey_Views_Questionnaire_Editors__CardSortEditor_cshtml() {
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax on each access. If the application
        /// instance is of another type, the cast throws InvalidCastException instead of returning
        /// null.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the layout top to bottom in one pass. The partials run in the order their Write
        /// calls appear, so moving a call moves its markup on the page.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div class=\"editor-content\">\r\n    <div class=\"question-main-content v-cardSortEditorContainer\">\r\n");

WriteLiteral("        ");

            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
   // When the sub-model passed to Html.Partial is null, MVC gives the partial the parent view's
   // model instead. A null Model.Basic here would therefore hand _QuestionBasic a
   // CardSortQuestionModel and may fail on a model type mismatch.
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
   Write(Html.Partial("Controls/_ChoiceListContainer", Model.ChoiceList));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
   Write(Html.Partial("ReservedControls/_CardListEditor", Model.CardList));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
   // No model argument is given, so the partial receives this page's whole model and view data
   // rather than a sub-object.
   Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div class=\"question-main-options\">\r\n        <div class=\"inner-content\">\r\n");

WriteLiteral("            ");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
       // Card sort takes its answer-count limits from this shared partial, while the image-area
       // page writes equivalent inputs inline.
       Write(Html.Partial("Controls/_QuestionMinMaxSettings", Model.MinMaxSettings));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
       Write(Html.Partial("Controls/_RandomizationOptions", Model.Randomization));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
       // The same randomization partial is rendered twice, first with Model.Randomization and then
       // with Model.ChoicesRandomization, so two independent option blocks appear in that order.
       Write(Html.Partial("Controls/_RandomizationOptions", Model.ChoicesRandomization));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Editors\_CardSortEditor.cshtml"
       // Model.Basic goes to both _QuestionBasic and _CommonActions, so both partials read the
       // same basic-question object.
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden

WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
namespace ASP {
    
    
    /// <summary>
    /// Slider editor page. It branches twice: Model.Type picks which value editor is visible, and
    /// Model.Basic.UseS2 picks between a middle label and the slider style editor.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__SliderEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SliderQuestionModel> {
        
        #line hidden
        
        public _Page_Areas_Survey_Views_Questionnaire_Editors__SliderEditor_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
WriteLiteral("<div class=\"editor-content\">\r\n    <div class=\"question-main-content\">\r\n");

WriteLiteral("        ");

            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n        <div");

// Builds the class attribute from a fixed literal part plus a conditional part that is appended
// after a space. For Type == OpenEnd the class stays "v-choiceListEditorContainer" and the choice
// list shows; for any other type "hidden" is added. The container and its partial are written in
// every case, so only the class changes.
WriteAttribute("class", Tuple.Create(" class=\"", 215), Tuple.Create("\"", 323)
, Tuple.Create(Tuple.Create("", 223), Tuple.Create("v-choiceListEditorContainer", 223), true)
, Tuple.Create(Tuple.Create(" ", 250), Tuple.Create<System.Object, System.Int32>((Model.Type == Evsano.API.Enums.VariableType.OpenEnd ? "" : "hidden")
, 251), false)
);

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
       Write(Html.Partial("Controls/_ChoiceListContainer", Model.ChoiceList));

            
            #line default
            #line hidden

WriteLiteral("\r\n        </div>\r\n\r\n        <div");

// Mirrors the choice-list container but keys on Continuous. When Type is Continuous, this
// container loses "hidden" and the choice-list container gains it. A type that is neither OpenEnd
// nor Continuous leaves both containers hidden.
WriteAttribute("class", Tuple.Create(" class=\"", 435), Tuple.Create("\"", 553)
, Tuple.Create(Tuple.Create("", 443), Tuple.Create("v-continuousVariableEditorContainer", 443), true)
, Tuple.Create(Tuple.Create(" ", 478), Tuple.Create<System.Object, System.Int32>((Model.Type == Evsano.API.Enums.VariableType.Continuous ? "" : "hidden")
, 479), false)
);

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
       Write(Html.Partial("Controls/_ContinuousVariableEditor", Model.ContinuousVariable));

            
            #line default
            #line hidden

WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"ui-control-container\">\r\n            <div class=\"label\">");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
                          // Label text comes from the Resources.Labels resource class, so it
                          // follows the resource lookup for the current UI culture.
                          Write(Resources.Labels.LeftLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div data-name=\"LeftLabel\" class=\"editable v-translatableSetting v-qeRichEditText\"" +
">");

            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
                                                                                                          // Write HTML-encodes a plain string, so markup
                                                                                                          // stored in LeftLabel is shown as text unless the
                                                                                                          // property is an IHtmlString. The data-name on the
                                                                                                          // surrounding div ties the edited text to the
                                                                                                          // LeftLabel setting.
                                                                                                          Write(Model.LeftLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
 // The middle label block is written only when UseS2 is true. The opposite test further down
 // writes the slider style editor only when it is false, so each render includes exactly one of
 // the two.
 if (Model.Basic.UseS2)
{

            
            #line default
            #line hidden
WriteLiteral("            <div class=\"ui-control-container\">\r\n                <div class=\"label\">");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
                              Write(Resources.Labels.MiddleLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div data-name=\"MiddleLabel\" class=\"editable v-translatableSetting v-qeRich" +
"EditText\">");

            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
                                                                                                               // Same encoding rule as LeftLabel: a string
                                                                                                               // MiddleLabel is written HTML-encoded.
                                                                                                               Write(Model.MiddleLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n");

            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
}

            
            #line default
            #line hidden

WriteLiteral("\r\n        <div class=\"ui-control-container\">\r\n            <div class=\"label\">");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
                          Write(Resources.Labels.RightLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div data-name=\"RightLabel\" class=\"editable v-translatableSetting v-qeRichEdi" +
"tText\">");

            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
                                                                                                           Write(Model.RightLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
         // Complement of the UseS2 test above. With UseS2 false the style editor is written and no
         // middle label appears; with UseS2 true the reverse holds.
         if (!Model.Basic.UseS2)
        {
            
            #line default
            #line hidden

            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
       Write(Html.Partial("Controls/_SliderStyleEditor", Model.SliderStyleContent));

            
            #line default
            #line hidden

            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
   Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div class=\"question-main-options\">\r\n        <div class=\"inner-content\">\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
       // Passing a new ViewDataDictionary means the partial sees only the QuestionId entry plus
       // Model.Type as its model, not this page's view data. Reading Model.Basic.Question.Id also
       // requires Basic and Question to be non-null, or rendering throws here.
       Write(Html.Partial("Controls/_VariableTypeOptions", Model.Type, new ViewDataDictionary { { "QuestionId",  Model.Basic.Question.Id} }));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SliderEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
namespace ASP {
    
    
    /// <summary>
    /// Image-area editor page. It writes the area selector and the choice list inside one shared
    /// wrapper, then renders the minimum and maximum answer counts as inline text inputs.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__ImageAreaEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ImageAreaQuestionModel> {
        
        #line hidden
        
        public _Page_Areas_Survey_Views_Questionnaire_Editors__ImageAreaEditor_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
WriteLiteral("<div class=\"editor-content\">\r\n    <div class=\"question-main-content\">\r\n");

WriteLiteral("        ");

            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden

// Both the image-area selector and the choice list are placed inside this one wrapper div, so they
// sit together in the main column ahead of the advanced section.
WriteLiteral("\r\n\r\n        <div class=\"image-area-selector-editor-container imageAreaSelectorEditorContaine" +
"r\">\r\n");

WriteLiteral("        ");

            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
   // The selector partial comes from ReservedControls rather than Controls, the same folder the
   // card sort page uses for its card list editor.
   Write(Html.Partial("ReservedControls/_ImageAreaSelectorEditor", Model.Selector));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
   Write(Html.Partial("Controls/_ChoiceListContainer", Model.ChoiceList));

            
            #line default
            #line hidden

WriteLiteral("\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
   Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div class=\"question-main-options\">\r\n        <div class=\"inner-content\">\r\n");

WriteLiteral("            ");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n            <div>\r\n                <div class=\"ui-control-container\">\r\n         " +
"           <div class=\"label\">");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
                                  Write(Resources.Labels.MinRequiredAnswers);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        <input");

// The data-name value names the setting this input edits; the minimum and maximum inputs differ
// only in data-name, in their last class and in the model property they show.
WriteLiteral(" type=\"text\" data-name=\"MinRequiredAnswers\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting v-minRequiredAnswers\"");

// Writes value="..." from MinRequiredAnswers, HTML-encoded. If the property is null, Razor leaves
// out the whole value attribute, so the input renders empty instead of with value="".
WriteAttribute("value", Tuple.Create(" value=\"", 1022), Tuple.Create("\"", 1055)
, Tuple.Create(Tuple.Create("", 1030), Tuple.Create<System.Object, System.Int32>(Model.MinRequiredAnswers
, 1030), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n                <div cla" +
"ss=\"item-divider\"></div>\r\n\r\n                <div class=\"ui-control-container\">\r\n      " +
"              <div class=\"label\">");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
                                  Write(Resources.Labels.MaxAllowedAnswers);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        <input");

WriteLiteral(" type=\"text\" data-name=\"MaxAllowedAnswers\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting v-maxAllowedAnswers\"");

// Same pattern for MaxAllowedAnswers. The prefix literal starts with two spaces, which are written
// unchanged between the class and value attributes.
WriteAttribute("value", Tuple.Create("  value=\"", 1472), Tuple.Create("\"", 1505)
, Tuple.Create(Tuple.Create("", 1481), Tuple.Create<System.Object, System.Int32>(Model.MaxAllowedAnswers
, 1481), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n                <div cla" +
"ss=\"item-divider\"></div>\r\n            </div>\r\n\r\n");

WriteLiteral("            ");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ImageAreaEditor.cshtml"
       // As on the other pages, the common actions partial closes the options column and receives
       // Model.Basic.
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden

WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
