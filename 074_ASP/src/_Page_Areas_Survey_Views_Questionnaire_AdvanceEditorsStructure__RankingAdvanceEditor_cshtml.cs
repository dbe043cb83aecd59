/*
 * Renders the ranking question's advanced-editor section. It writes four label-and-value rows from
 * QuestionnaireStructureHelper.RenderSetValueRow for short text, custom error message, width and
 * height. It then writes the _EliminateIf partial, bound to the model's EliminateIf value.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Survey.Models;
using Resources;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__RankingAdvanceEditor_cshtml : WebViewPage<RankingAdvanceEditor>
    {
        public override void Execute()
        {
            Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.ShortText, Model.ShortText));
            WriteLiteral("\r\n    \r\n");
            Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.CustomErrorMessage, Model.CustomErrorMessage));
            WriteLiteral("\r\n\r\n");
            Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.Width, Model.WidthValueNoUnit));
            WriteLiteral("\r\n\r\n");
            Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.Height, Model.HeightValueNoUnit));
            WriteLiteral("\r\n\r\n");
            // Html.Partial returns an MvcHtmlString, so Write emits the partial's markup as is and
            // does not HTML-encode it again.
            Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));
        }
    }
}
