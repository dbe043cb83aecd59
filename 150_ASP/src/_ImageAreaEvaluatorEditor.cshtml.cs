/*
 * Shows an image-area evaluator question's settings as three label/value rows: minimum answers,
 * maximum answers and image URL. The counts come straight from the model's own properties. The URL
 * is read through the Selector.Media chain. Each value passes through
 * QuestionnaireStructureHelper.RenderSetValueRow with a localized label, and single line breaks
 * separate the rows.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ImageAreaEvaluatorEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ImageAreaEvaluatorEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ImageAreaEvaluatorEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    
    
    
    
    /// <summary>
    /// Typed on ImageAreaEvaluatorQuestionModel; Model gives direct access to both answer counts
    /// and to Selector.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ImageAreaEvaluatorEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ImageAreaEvaluatorQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ImageAreaEvaluatorEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts Context.ApplicationInstance to global_asax; an application of another type
                // throws InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ImageAreaEvaluatorEditor.cshtml"
// First row, the minimum number of answers. A null Model throws NullReferenceException here,
// before any output.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinRequiredAnswers, Model.MinRequiredAnswers));

            
            #line default
            #line hidden
// Literal line break, written unencoded, so the maximum row starts on a new line.
WriteLiteral("\r\n");


            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ImageAreaEvaluatorEditor.cshtml"
// Maximum-answers row, read from the model itself rather than from a nested settings object.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxAllowedAnswers, Model.MaxAllowedAnswers));

            
            #line default
            #line hidden
// Literal line break separating the counts from the image row.
WriteLiteral("\r\n");


            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ImageAreaEvaluatorEditor.cshtml"
// Reads Selector.Media.ImageURL. A null Selector or Media throws NullReferenceException, but only
// after both count rows are already written.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ImageUrl, Model.Selector.Media.ImageURL));

            
            #line default
            #line hidden
        }
    }
}
