/*
 * Shows a date question's settings as two label/value rows: the date type and the display options.
 * Each value is read straight off the model and formatted by
 * QuestionnaireStructureHelper.RenderSetValueRow with a localized label. A blank line separates
 * the two rows.
 */
using System;
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DateEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DateEditor.cshtml"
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
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DateEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    
    
    
    
    /// <summary>
    /// Typed on DateQuestionModel, so Model.DateType and Model.DisplayOptions resolve against that
    /// class.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DateEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DateQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DateEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application to global_asax; another application type throws
                // InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DateEditor.cshtml"
// Type row, using Model.DateType; the helper receives the raw value and decides how to show it.
// Write HTML-encodes the result unless it is an IHtmlString.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Type, Model.DateType));

            
            #line default
            #line hidden
// Two raw line breaks, which leave an empty line between the type row and the display-options row.
WriteLiteral("\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DateEditor.cshtml"
// Display-options row, written last; nothing follows it.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DisplayOptions, Model.DisplayOptions));

            
            #line default
            #line hidden
        }
    }
}
