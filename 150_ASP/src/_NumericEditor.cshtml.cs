/*
 * Shows a numeric question's limits as three label/value rows: minimum value, maximum value and
 * number of decimals. Each value is read directly from the model and formatted by
 * QuestionnaireStructureHelper.RenderSetValueRow with a localized label. Single line breaks
 * separate the rows, and they are written in that fixed order.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\NumericEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\NumericEditor.cshtml"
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
    /// Typed on NumericQuestionModel, so MinValue, MaxValue and NumberOfDecimals are typed
    /// properties of Model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__NumericEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.NumericQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__NumericEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts Context.ApplicationInstance to global_asax; an application of another type
                // throws InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\NumericEditor.cshtml"
// Minimum-value row. The helper receives the raw value and decides its text form, and Write
// HTML-encodes the result unless it is an IHtmlString.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinValue, Model.MinValue));

            
            #line default
            #line hidden
// Raw line break before the maximum row.
WriteLiteral("\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\NumericEditor.cshtml"
// Maximum-value row. Nothing here compares it with the minimum, so the two rows show whatever the
// model holds.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxValue, Model.MaxValue));

            
            #line default
            #line hidden
// Raw line break before the decimals row.
WriteLiteral("\r\n");


            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\NumericEditor.cshtml"
// Number-of-decimals row, the last output of the page.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.NumberOfDecimals, Model.NumberOfDecimals));

            
            #line default
            #line hidden
        }
    }
}
