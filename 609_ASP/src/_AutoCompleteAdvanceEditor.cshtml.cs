/*
 * Renders the advanced-settings panel for an autocomplete question from an
 * AutoCompleteQuestionAdvanceModel. Execute writes one labelled row per setting through
 * QuestionnaireStructureHelper.RenderSetValueRow, pairing a localized Labels text with the model's
 * current value. Blank lines separate the rows, and the EliminateIf partial closes the panel.
 * Warning 1591, about missing XML doc comments, is turned off for the file and restored at the
 * end.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    
    #line 1 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 2 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    using A4Survey.Controllers;
    
    #line 3 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    using A4Survey.Infra.Languages;
    
    #line default
    #line hidden
    using Acuity.Survey.A4Question.HardReferencel;
    using Acuity.Survey.A4Question.HardReferencel.Questions;
    using Acuity.Survey.A4Question.HardReferencel.Questions.AdvanceProperties;
    using Acuity.Survey.A4Question.HardReferencel.Questions.IfElements;
    
    #line 5 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    using Acuity.Survey.AcuityExpressionLayer.Eliminates.Interface;
    
    #line default
    #line hidden
    
    #line 1 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 2 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    using A4Survey.Infra.WEBClasses;
    
    #line default
    #line hidden
    using Interactivity.Infra.HardReference;
    
    #line 6 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    using Acuity.Survey.A4Question.HardReferencel.QuestionsProps;
    using A4Survey.Infra;
    using A4Survey.Infra.Languages;
    using A4Survey.Infra.WEBClasses;
    using Acuity.Survey.A4Question.HardReferencel;
    using Acuity.Survey.A4Question.HardReferencel.Answers;
    using Acuity.Survey.A4Question.HardReferencel.Questions;
    using Resources;
    
    
    #line 1 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Compilation;
    using System.Web.WebPages.Configuration;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using System.Web.WebPages.Scope;
    using System.Web.WebPages.TemplateEngine;
    
    /// <summary>
    /// Deriving from WebViewPage typed to AutoCompleteQuestionAdvanceModel makes Model strongly
    /// typed, so each property read in Execute is checked at build time.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Runtime.CompilerServices.SuppressMessageAttribute("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes", Justification="Generated")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute()]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AutoCompleteQuestionAdvanceModel>
    {
        /// <summary>
        /// The constructor does nothing. Model, Html and Context are supplied by the base page
        /// before Execute runs.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not
                // global_asax.
                return ((global::ASP.global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Rows are written in a fixed sequence, and that sequence is the order the settings appear
        /// in the panel.
        /// </summary>
        public override void Execute()
        {

#line 4 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Write HTML-encodes any value that is not an IHtmlString, so the row renders as markup only if
// RenderSetValueRow returns one.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.ShortText, Model.ShortText));

#line default
#line hidden

// WriteLiteral emits the text unencoded. Each CRLF pair only spaces the source between rows and
// adds nothing visible.
WriteLiteral("\r\n\r\n");

#line 6 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// The custom error message row uses the same helper and label-value pairing as the other rows.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.CustomErrorMessage, Model.CustomErrorMessage));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 8 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// The label key InvalidAnswerAsOpenEnd differs from the property name InvalidAsOpenEnd, so
// renaming one does not follow from the other.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.InvalidAnswerAsOpenEnd, Model.InvalidAsOpenEnd));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 10 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Shown next to the invalid-as-open-end row because the two settings sit side by side in the
// panel.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.OpenEndAnswerCode, Model.OpenEndAnswerCode));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 12 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// The ShowDropDown value is passed to the helper as it is, with no formatting here.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.ShowDropDown, Model.ShowDropDown));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 14 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// The minimum search length is shown unchanged, and no range is checked in this view.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.MinSearchLength, Model.MinSearchLength));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 16 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Like MinSearchLength, MaxResults is displayed without any bounds check.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.MaxResults, Model.MaxResults));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 18 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Width is passed through exactly as stored in the model.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.Width, Model.Width));

#line default
#line hidden

WriteLiteral("\r\n\r\n");

#line 20 "...\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_AutoCompleteAdvanceEditor.cshtml"
// Html.Partial resolves "ControlsStructure/_EliminateIf" through the view search locations and
// renders it with Model.EliminateIf as its model. The result is an MvcHtmlString, so Write does
// not encode it.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));

#line default
#line hidden
        }
    }
}

#pragma warning restore 1591
