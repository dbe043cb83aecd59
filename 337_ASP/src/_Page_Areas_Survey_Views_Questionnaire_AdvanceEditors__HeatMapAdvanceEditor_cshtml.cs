/*
 * Renders the advanced settings panel for a heat map question. The panel holds only the short text
 * and custom error message editors inside a QuestionDivision container, with no conditional
 * sections and no partial views.
 */
using System.Web.Mvc;
using A4Survey.Areas.Survey.Models;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__HeatMapAdvanceEditor_cshtml : WebViewPage<HeatMapQuestionAdvanceModel>
    {
        public override void Execute()
        {
            WriteLiteral("<div id=\"QuestionDivision\">\r\n    <div class=\"ui-control-container\">\r\n        <div class=\"label\">");
            Write(Resources.Labels.ShortText);
            WriteLiteral("</div>\r\n        <div data-name=\"shortText\" class=\"editable v-setting v-qeRichEditText\">");
            Write(Model.ShortText);
            WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div class=\"ui-control-container\">\r\n        <div class=\"label\">");
            Write(Resources.Labels.CustomErrorMessage);
            // As in the card sort editor, the error message field is marked v-translatableSetting
            // instead of v-setting and carries a fixed id.
            WriteLiteral("</div>\r\n        <div id=\"CustomErrorMessage\" data-name=\"customErrorMessage\" class=\"editable v-translatableSetting v-qeRichEditText\">");
            Write(Model.CustomErrorMessage);
            WriteLiteral("</div>\r\n    </div>\r\n   \r\n</div>\r\n");
        }
    }
}
