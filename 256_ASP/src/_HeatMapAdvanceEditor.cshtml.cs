/*
 * Renders the advanced-editor fragment for a heat-map question as two label/value rows, short text
 * then custom error message, separated by literal line breaks. Each row comes from
 * QuestionnaireStructureHelper.RenderSetValueRow, given a localized label and the matching
 * property of the HeatMapQuestionAdvanceModel.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    using TelvoTia.Areas.Survey.Models;

    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
    using Evsano.Resources;

    #line default
    #line hidden

    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.HeatMapQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so this throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {

#line 6 "..\..\..\..\..\..\..\..\..\..\..\..\A4Survey Projects\Teldavio_Survey\TelvoTia\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
// Write HTML-encodes the helper's result unless it is an IHtmlString. A null Model makes this
// throw NullReferenceException.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText)); 

#line default
#line hidden
WriteLiteral("\r\n\r\n"); 
#line 9 "..\..\..\..\..\..\..\..\..\..\..\..\A4Survey Projects\Teldavio_Survey\TelvoTia\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

#line default
#line hidden
// WriteLiteral emits these trailing line breaks without encoding.
WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n"); 

        }
    }
}
