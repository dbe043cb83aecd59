/*
 * Renders the drill-down question's advanced-editor rows. Each row comes from
 * QuestionnaireStructureHelper.RenderSetValueRow, which takes a resource label and a model value:
 * short text first, then the custom error message.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Survey.Models;
using Resources;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml : WebViewPage<DrillDownQuestionAdvanceModel>
    {
        public override void Execute()
        {
            WriteLiteral("\r\n");
            Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.ShortText, Model.ShortText));
            // The literal holds only whitespace and a line break between the two rows, so it does
            // not change which values are shown.
            WriteLiteral("   \r\n\r\n");
            Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.CustomErrorMessage, Model.CustomErrorMessage));
        }
    }
}
