/*
 * Two typed view pages write the HTML for a question's advance-editor panel: one for custom
 * questions and one for choice questions. Each Execute call writes raw markup with WriteLiteral
 * and, in between, writes localized labels from Resources and values read from Model, so the order
 * of the calls is the order of the HTML. The custom page shows only an error-message field. The
 * choice page adds blocks switched on by model flags and passes some sections to partial views,
 * each with a small model built from fields of the page model.
 */
namespace ASP
{
    using System;
    using System.IO;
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
    
    #line 1 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_CustomAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 2 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_CustomAdvanceEditor.cshtml"
    using Evsano.Model.SAT.Enums;
    
    #line default
    #line hidden
    
    #line 3 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_CustomAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_CustomAdvanceEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 5 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_CustomAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed on CustomQuestionAdvanceModel. Execute reads only CustomErrorMessage from the model,
    /// plus one label from Resources.Labels.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CustomAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CustomQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CustomAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax. If the running
        /// application object is of another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes one QuestionDivision wrapper holding a single label and editable-div pair.
        /// Nothing in the output depends on a condition.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 21 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_CustomAdvanceEditor.cshtml"
                                            // Write HTML-encodes the localized label, unlike the
                                            // WriteLiteral calls around it, which emit their text
                                            // unchanged.
                                            Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

// This field is marked v-translatableSetting, while the choice page's shortText field uses
// v-setting. The data-name value is the model property name in camel case.
WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

                                                                                                                                   // Write HTML-encodes the stored message, so any
                                                                                                                                   // markup in it shows as escaped text inside the
                                                                                                                                   // rich-edit div. A null message leaves the div
                                                                                                                                   // empty.
                                                                                                                                   Write(Model.CustomErrorMessage);

// Closes the container div and the QuestionDivision div opened above, keeping the tags balanced.
WriteLiteral("</div>\r\n    </div>   \r\n</div>\r\n\r\n");

        }
    }
}
namespace ASP
{
    using System;
    using System.IO;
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
    
    #line 1 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 2 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    using Evsano.Model.SAT.Enums;
    
    #line default
    #line hidden
    
    #line 3 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 5 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed on ChoiceQuestionAdvanceModel. Which blocks appear depends on UseS2,
    /// ShowSystemChoiceSettings, QuestionType, ShowImageSelectorSettings, ShowDisplayOptions and
    /// ShowResetOptions.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ChoiceAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ChoiceAdvanceEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the short-text and error-message fields unconditionally, then optional blocks in
        /// a fixed order, then the eliminate-if section, all inside one QuestionDivision div.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 23 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                                            Write(Resources.Labels.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" data-name=\"shortText\"");

WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

                                                                                                                              // ShortText goes through HTML encoding, the same as
                                                                                                                              // CustomErrorMessage below.
                                                                                                                              Write(Model.ShortText);

WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 28 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                                            Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

                                                                                                                                  Write(Model.CustomErrorMessage);

WriteLiteral("</div>\r\n    </div>\r\n\r\n");

            
            #line 31 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
     // The control-type select appears only when system choice settings are shown and UseS2 is
     // false. With UseS2 true, the width selector block below is shown instead.
     if (Model.ShowSystemChoiceSettings && !Model.UseS2)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div>\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                    
            #line 34 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                           Write(Resources.Labels.ControlType);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"formControl\"");

WriteLiteral(">\r\n                    <select");

WriteLiteral(" data-name=\"ControlType\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                        <option");

WriteLiteral(" value=\"DropDownList\"");

WriteLiteral(" ");

        
        #line 36 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
        // Compares the ControlType string with the enum member's name using exact, case-sensitive
        // equality. For example, "RadioButton" marks the second option as selected. A value
        // matching neither option selects nothing, so the browser shows the first option.
        Write(Model.ControlType == QuestionTypes.DropDownList.ToString() ? "selected=\"selected\"" : string.Empty);
        
        #line default
        #line hidden

WriteLiteral(">");

                                                                                                                                                                                                                                          Write(Resources.Types.QuestionTypesDropDownList);

WriteLiteral("</option>\r\n                        <option");

WriteLiteral(" value=\"RadioButton\"");

WriteLiteral(" ");

        
        #line 37 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
        Write(Model.ControlType == QuestionTypes.RadioButton.ToString() ? "selected=\"selected\"" : string.Empty);
        
        #line default
        #line hidden

WriteLiteral(">");

                                                                                                                                                                                                                                      Write(Resources.Types.QuestionTypesRadioButton);

WriteLiteral("</option>\r\n                    </select>\r\n                </div>\r\n            </div" +
">\r\n        </div>\r\n");

            
            #line 42 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 44 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
     // Shows the width selector for any DropDownList question, whatever the flags are. For other
     // types, it shows only when both UseS2 and ShowSystemChoiceSettings are true. The literal
     // "Medium" is passed as the model's fourth constructor argument.
     if (Model.QuestionType == "DropDownList" || (Model.UseS2 && Model.ShowSystemChoiceSettings))
    {

            
            #line default
            #line hidden
            
            #line 46 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
   Write(Html.Partial("Controls/_WidthSizeSelector", new WidthSizeSelectorModel(Model.UseS2, Model.WidthValue, Model.Size, "Medium")));

            
            #line default
            #line hidden
            
            #line 46 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                                                                                                                                     
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 48 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
     // This depends only on QuestionType, separate from the hover-zoom block at 397. Width and
     // height each get their own DimensionSelector partial with the same false and "v-setting"
     // arguments.
     if (Model.QuestionType == "ImageSelector")
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                Write(Resources.Labels.Width);

WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

                // Html.Partial returns markup that Write does not encode again.
                Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.WidthValue, Model.WidthProperty, false, "v-setting")));

WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                Write(Resources.Labels.Height);

WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

                Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.HeightValue, Model.HeightProperty, false, "v-setting")));

WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

            
            #line 57 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 59 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
     // Hover zoom and choice-text placement appear only when UseS2 is false and
     // ShowImageSelectorSettings is true. This does not depend on the ImageSelector check above.
     if (!Model.UseS2 && Model.ShowImageSelectorSettings)
    {

            
            #line default
            #line hidden
WriteLiteral("            <div>\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                        
            #line 62 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                       Write(Resources.Labels.OnHoverZoom);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"OnHoverZoom\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting\"");

// The false flag marks ZoomHover as a non-literal value, so it is HTML-encoded. If ZoomHover is
// null, Razor leaves out the whole value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 2895), Tuple.Create("\"", 2919), Tuple.Create(Tuple.Create("", 2903), Tuple.Create<System.Object, System.Int32>(Model.ZoomHover
        
        #line 64 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                                              , 2903), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n\r\n                <div" +
" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

                        
            #line 68 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
                       Write(Resources.Labels.ShowChoiceText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <select");

WriteLiteral(" data-name=\"ShowChoiceText\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                            <option");

WriteLiteral(" value=\"No\"");

WriteLiteral(" ");

        
        #line 70 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
        // Each option compares ChoiceTextValue exactly against "No", "Top" or "Bottom". Any other
        // value selects nothing, and the browser falls back to "No", the first option.
        Write(Model.ChoiceTextValue == "No" ? "selected=\"selected\"" : string.Empty);
        
        #line default
        #line hidden

WriteLiteral(">");

                                                                                                                               Write(Resources.Labels.No);

WriteLiteral("</option>\r\n                            <option");

WriteLiteral(" value=\"Top\"");

WriteLiteral(" ");

        
        #line 71 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
        Write(Model.ChoiceTextValue == "Top" ? "selected=\"selected\"" : string.Empty);
        
        #line default
        #line hidden

WriteLiteral(">");

                                                                                                                               Write(Resources.Types.Top);

WriteLiteral("</option>\r\n                            <option");

WriteLiteral(" value=\"Bottom\"");

WriteLiteral(" ");

        
        #line 72 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
        Write(Model.ChoiceTextValue == "Bottom" ? "selected=\"selected\"" : string.Empty);
        
        #line default
        #line hidden

WriteLiteral(">");

                                                                                                                                  Write(Resources.Types.Bottom);

WriteLiteral(@"</option>
                        </select>
                    </div>
                </div>
            </div>
");

            
            #line 77 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 79 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
     if (Model.ShowDisplayOptions)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 81 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
       // The trailing true and false are fixed arguments to ChoiceDisplayModel. Only UseS2,
       // DisplayOrder and DisplayNumberOfColumns come from the page model.
       Write(Html.Partial("Controls/_DisplayOptions", new ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder, Model.DisplayNumberOfColumns, true, false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 83 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 85 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
     if (Model.ShowResetOptions)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 87 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
       // Builds the reset-button model from the display flag and the button text.
       Write(Html.Partial("Controls/_ResetOptions", new ResetButtonModel(Model.DisplayResetButton, Model.ResetButtonText)));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 89 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

        
        #line 91 "Areas/Survey/Views/Questionnaire/AdvanceEditors/_ChoiceAdvanceEditor.cshtml"
   // The eliminate-if section is written with no condition. If EliminateIf is null, MVC gives the
   // partial the parent view's model instead.
   Write(Html.Partial("Controls/_EliminateIf", Model.EliminateIf));

        
        #line default
        #line hidden
// Closes the ui-option-section div and then the outer QuestionDivision div. Unlike the custom
// page, it writes no trailing newline.
WriteLiteral("\r\n    </div>\r\n</div>");

        }
    }
}
