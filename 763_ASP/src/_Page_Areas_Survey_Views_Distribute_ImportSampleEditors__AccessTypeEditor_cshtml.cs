/*
 * Builds a sample-import editor form by rendering a fixed series of partial views from
 * ImportSampleEditors/Controls, each passed the same ImportSampleModel, with literal line breaks
 * and horizontal rules written between them. The file-upload and table controls come first, then
 * the import options, an empty field-mapping section, and the confirm-email control last.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Survey.Distribute.Models;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__AccessTypeEditor_cshtml : WebViewPage<ImportSampleModel>
    {
        public override void Execute()
        {
            // Each partial writes straight to the page output, so moving a call moves its control
            // within the form.
            Html.RenderPartial("ImportSampleEditors/Controls/_FileUploadControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_AccessTableControl", Model);
            WriteLiteral("\r\n\r\n<hr />\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_ImportationTypeControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_UpdateResponsesBaseControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_DuplicateEmailControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_NumberOfCasesControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);
            WriteLiteral("\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_AutoGenerateQuestionsControl", Model);
            // The field-variable mapping section is written as an empty div that carries only its
            // class names; this method puts nothing inside it.
            WriteLiteral("\r\n\r\n<hr />\r\n\r\n<div class=\"section v-FieldVariableMappingTable\">\r\n</div>\r\n\r\n<hr />\r\n\r\n");

            Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);
        }
    }
}
