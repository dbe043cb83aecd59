/*
 * Shows a ranking question's settings as three label/value rows. The minimum and maximum answers
 * come from Model.MinMaxSettings, and the display order comes from the model itself. Each row is
 * produced by QuestionnaireStructureHelper.RenderSetValueRow with a localized label, and single
 * line breaks separate the rows.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\RankingEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\RankingEditor.cshtml"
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
    
    
    
    
    
    
    /// <summary>
    /// Typed on RankingQuestionModel, which carries both a MinMaxSettings object and a
    /// DisplayOrder.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__RankingEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.RankingQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__RankingEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running HttpApplication to global_asax; another application type
                // throws InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\RankingEditor.cshtml"
// Minimum-answers row. A null MinMaxSettings throws NullReferenceException here, before anything
// is written.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinRequiredAnswers, Model.MinMaxSettings.MinRequiredAnswers));

            
            #line default
            #line hidden
// Raw line break before the maximum row.
WriteLiteral("\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\RankingEditor.cshtml"
// Maximum-answers row, read from the same MinMaxSettings object as the minimum.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxAllowedAnswers, Model.MinMaxSettings.MaxAllowedAnswers));

            
            #line default
            #line hidden
// Raw line break that separates the limit rows from the display-order row.
WriteLiteral("\r\n");


            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\RankingEditor.cshtml"
// Display-order row. It is read from the model directly, so it does not depend on MinMaxSettings.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DisplayOrder, Model.DisplayOrder));

            
            #line default
            #line hidden
        }
    }
}
