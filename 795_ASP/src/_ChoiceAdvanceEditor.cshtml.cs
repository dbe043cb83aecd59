/*
 * Renders the advanced-settings panel for a choice question from a ChoiceQuestionAdvanceModel, as
 * a sequence of label/value rows built by Html.RenderSetValueRow plus two shared partials. Which
 * rows appear depends on the model's flags and on the exact QuestionType text, so a dropdown shows
 * either a width row or a size row, never both. The second namespace holds a factory whose static
 * methods each construct one of the advanced-editor page classes. The only shared state is the
 * Model, which Execute reads top to bottom while writing straight to the page output.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    using A4Survey;
    
    /// <summary>
    /// A Razor page typed to ChoiceQuestionAdvanceModel. Every property read in Execute comes from
    /// Model, so a null model throws NullReferenceException at the first row (ShortText).
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ChoiceAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ChoiceAdvanceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax. A direct cast, so it throws
        /// InvalidCastException rather than returning null if the application instance is of
        /// another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the panel in a fixed order: short text, error message, optional control type,
        /// size-related rows chosen by question type, image selector rows, the eliminate-if
        /// partial, then the display options. Literal line breaks sit between rows, so moving a
        /// block changes both row order and spacing in the markup.
        /// </summary>
        public override void Execute() {
            WriteLiteral("\r\n");
            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // Each row pairs a localized label from Resources.Labels with a model value; the label
            // resource must exist, or the property access fails at compile time.
            Write(Html.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // Always rendered, whatever the question type.
            Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // The control type row is shown only when ShowSystemChoiceSettings is true; with false
            // nothing at all is written for it, not even an empty row.
            if (Model.ShowSystemChoiceSettings) {
                
            #line default
            #line hidden
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.ControlType, Model.ControlType));
                
            #line default
            #line hidden
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                                                             
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // String == is an ordinal, case-sensitive compare, so "dropdownlist" or a null
            // QuestionType matches neither branch and no width row appears. Trace: "ImageSelector"
            // shows width whatever UseS2 is; "DropDownList" with UseS2 false shows width;
            // "DropDownList" with UseS2 true skips it and falls through to the size row further
            // down.
            if ((((Model.QuestionType == "ImageSelector")) || 
                        ((!Model.UseS2 && Model.QuestionType == "DropDownList")))) {
                
            #line default
            #line hidden
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.Width, Model.WidthValue));
                
            #line default
            #line hidden
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                                                      
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // Only image selectors get a height row, so for them width and height always appear
            // together.
            if (Model.QuestionType == "ImageSelector") {
                
            #line default
            #line hidden
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.Height, Model.HeightValue));
            
            #line default
            #line hidden
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                            
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // This is the exact complement of the dropdown half of the width condition. Worked
            // case: QuestionType "DropDownList" with UseS2 true gives Size only; with UseS2 false
            // it gives Width only. Changing one condition without the other would show both rows
            // or neither.
            if (Model.UseS2 && Model.QuestionType == "DropDownList") {
                
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.Size, Model.Size));
                
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                                           
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // Zoom-on-hover and show-choice-text rows are controlled by ShowImageSelectorSettings,
            // not by QuestionType. The two checks are independent, so the flag can add these rows
            // to a question of any type.
            if (Model.ShowImageSelectorSettings) {
                
            #line default
            #line hidden
            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.OnHoverZoom, Model.ZoomHover));
            
            #line default
            #line hidden
            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                                                     
            
            #line default
            #line hidden
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.ShowChoiceText, Model.ChoiceTextValue));
            
            #line default
            #line hidden
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                                                         
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // The eliminate-if block is always rendered and receives Model.EliminateIf as its
            // model; a null value there is handed on to the partial as is.
            Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // Display options are shown only when ShowDisplayOptions is true.
            if (Model.ShowDisplayOptions) {
                
            #line default
            #line hidden
            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
            // A fresh ChoiceDisplayModel is built from UseS2, DisplayOrder and
            // DisplayNumberOfColumns with true and false as the last two arguments. The date
            // editor calls the same partial with null columns and false for the fourth argument,
            // so these arguments are what set the two editors apart.
            Write(Html.Partial("ControlsStructure/_DisplayOptions", new ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder, Model.DisplayNumberOfColumns, true, false)));
            
            #line default
            #line hidden
            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
                                                                                                                                                              
            }
            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Web.config"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Web.config"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Web.config"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Web.config"
    using Resources;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\_EditorsStructure.cshtml"
    
    #line default
    #line hidden
    using A4Survey;
    
    /// <summary>
    /// Holds one private static method per advanced-editor page class, each returning a new
    /// instance typed as object. Nothing inside this class calls them, and the private constructor
    /// means it is never instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_nm0iwslt {
        /// <summary>
        /// Private, so the class cannot be created from outside; all its members are static.
        /// </summary>
        private FastObjectFactory_app_web_nm0iwslt() {
        }
        /// <summary>
        /// Every Create method follows the same shape: a parameterless constructor call with the
        /// result returned as object, so a caller must cast it back to the page type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__NumericAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__NumericAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaSelectorAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaSelectorAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CardSortAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CardSortAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__SliderAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__SliderAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TextAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TextAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__FileUploadAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__FileUploadAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CarrouselAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CarrouselAdvanceEditor_cshtml();
        }
        /// <summary>
        /// Builds the choice editor page defined above in this file.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ChoiceAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ChoiceAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__StarRatingAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__StarRatingAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TimerAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TimerAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CustomAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CustomAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__GridAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__GridAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__RankingAdvanceEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__RankingAdvanceEditor_cshtml();
        }
    }
}
#pragma warning restore 1591
