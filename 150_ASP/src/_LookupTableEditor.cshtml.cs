/*
 * Shows a lookup-table question's settings as three label/value rows: the table name, the minimum
 * answers and the maximum answers. The two limits come from Model.MinMaxSettings, while the table
 * name is read from the model itself. Each row is built by
 * QuestionnaireStructureHelper.RenderSetValueRow with a localized label, and blank lines separate
 * the rows.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\LookupTableEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\LookupTableEditor.cshtml"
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
    /// Typed on LookupTableQuestionModel, so TableName and MinMaxSettings are read with typed
    /// access.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__LookupTableEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.LookupTableQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__LookupTableEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application to global_asax; another application type throws
                // InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\LookupTableEditor.cshtml"
// Table row, written first. Because it does not touch MinMaxSettings, it is output even when those
// settings turn out to be null further down.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Table, Model.TableName));

            
            #line default
            #line hidden
// Two raw line breaks, which leave a blank line after the table row.
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\LookupTableEditor.cshtml"
// Minimum-answers row. A null MinMaxSettings throws NullReferenceException here, after the table
// row has already been written.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinRequiredAnswers, Model.MinMaxSettings.MinRequiredAnswers));

            
            #line default
            #line hidden
// A second blank-line separator, before the maximum row.
WriteLiteral("\r\n\r\n");


            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\LookupTableEditor.cshtml"
// Maximum-answers row, the last output of the page.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxAllowedAnswers, Model.MinMaxSettings.MaxAllowedAnswers));

            
            #line default
            #line hidden
        }
    }
}
