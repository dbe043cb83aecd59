/*
 * Shows a choice question's answer-count limits as two label/value rows. Execute reads both limits
 * from Model.MinMaxSettings and formats each one through
 * QuestionnaireStructureHelper.RenderSetValueRow, using a localized label. The output is the
 * minimum row, a line break, and then the maximum row.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ChoiceEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ChoiceEditor.cshtml"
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
    /// Typed on ChoiceQuestionModel; Model gives typed access to the question's MinMaxSettings.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ChoiceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__ChoiceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Returns the current HttpApplication as global_asax; the cast throws
                // InvalidCastException if the application is of a different type.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ChoiceEditor.cshtml"
// Minimum row comes first. If MinMaxSettings is null, the NullReferenceException is raised before
// anything is written.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinRequiredAnswers, Model.MinMaxSettings.MinRequiredAnswers));

            
            #line default
            #line hidden
// Literal line break between the two rows, written as-is.
WriteLiteral("\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\ChoiceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxAllowedAnswers, Model.MinMaxSettings.MaxAllowedAnswers));

            
            #line default
            #line hidden
        }
    }
}
