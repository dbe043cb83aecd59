/*
 * Shows a slider question's settings as three label/value rows: the slider type, the left label
 * and the right label. The output opens with a line break, and blank lines separate the rows. Each
 * value goes through QuestionnaireStructureHelper.RenderSetValueRow with a localized label, and
 * the type is converted to its string form first.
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
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\SliderEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\SliderEditor.cshtml"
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
    /// Typed on SliderQuestionModel, so Type, LeftLabel and RightLabel are typed properties of
    /// Model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__SliderEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SliderQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__SliderEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts Context.ApplicationInstance to global_asax; another application type
                // throws InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
// Leading raw line break, so the first row starts on a new line wherever the page is inserted.
WriteLiteral("\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\SliderEditor.cshtml"
// Type is passed as the string returned by ToString, so the helper receives text rather than the
// underlying value.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Type, Model.Type.ToString()));

            
            #line default
            #line hidden
// Two raw line breaks, which leave a blank line after the type row.
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\SliderEditor.cshtml"
// Left-label row, taken as-is from the model. Write HTML-encodes the helper's result unless it is
// an IHtmlString.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.LeftLabel, Model.LeftLabel));

            
            #line default
            #line hidden
// A second blank-line separator, before the right-label row.
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\SliderEditor.cshtml"
// Right-label row, the last output of the page.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.RightLabel, Model.RightLabel));

            
            #line default
            #line hidden
        }
    }
}
