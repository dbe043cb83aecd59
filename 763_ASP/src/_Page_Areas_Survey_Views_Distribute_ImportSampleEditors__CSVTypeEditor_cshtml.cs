/*
 * Builds the editor form for importing a sample from a delimited text file by rendering partial
 * views from ImportSampleEditors/Controls in a fixed order, each passed the same
 * ImportSampleModel. Besides the upload, importation-type, duplicate-email, case-count, PIN,
 * inactive and auto-generate controls, it adds a panelist-link control plus header-line and
 * delimiter controls, and ends with an empty mapping section and the confirm-email control.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Survey.Distribute.Models;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__CSVTypeEditor_cshtml : WebViewPage<ImportSampleModel>
    {
        public override void Execute()
        {
            // A horizontal rule follows the upload control directly, because no table-selection
            // control sits between it and the import options.
            Html.RenderPartial("ImportSampleEditors/Controls/_FileUploadControl", Model);
            WriteLiteral("\r\n\r\n<hr />\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_ImportationTypeControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_LinkPanelistTypeControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_UpdateResponsesBaseControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_DuplicateEmailControl", Model);
            WriteLiteral("\r\n\r\n");

            // The header-line and delimiter controls are rendered together, after the
            // duplicate-email control and before the case-count control.
            Html.RenderPartial("ImportSampleEditors/Controls/_FirstLineContainsHeaderControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_FileDelimiterControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_NumberOfCasesControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_AutoGenerateQuestionsControl", Model);
            // The mapping div is written empty, with only its class names; nothing in this method
            // fills it.
            WriteLiteral("\r\n\r\n<hr />\r\n\r\n<div class=\"section v-FieldVariableMappingTable\"></div>\r\n\r\n<hr />\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);
        }
    }
}
