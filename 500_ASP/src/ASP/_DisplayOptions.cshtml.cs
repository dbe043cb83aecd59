/*
 * Renders the display-options part of a questionnaire structure table from a ChoiceDisplayModel.
 * It writes a header row spanning two columns, then a row for the display order. A row with the
 * column count follows only when the model asks for it. Each row after the header comes from
 * QuestionnaireStructureHelper.RenderSetValueRow, given a label and a value string.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Evsano.Resources;
    using A4Survey.Areas.Survey.Models;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/ControlsStructure/_DisplayOptions.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_ControlsStructure__DisplayOptions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceDisplayModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ControlsStructure__DisplayOptions_cshtml()
        {
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException if the request's application object is not
        /// a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance { get => (global_asax)this.Context.ApplicationInstance; }
        public override void Execute()
        {
            this.WriteLiteral("<tr>\r\n    <th");

            this.WriteLiteral(" colspan=\"2\"");

            this.WriteLiteral(">");
            // Write HTML-encodes the label text, while WriteLiteral emits its markup unchanged.
            this.Write(Resources.Labels.DisplayOptions);
            this.WriteLiteral("</th>\r\n</tr>\r\n\r\n");
            // DisplayVertical chooses the value text: true gives the Vertical label, and false
            // gives the Horizontal label.
            this.Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DisplayOrder, Model.DisplayVertical ? Resources.Labels.Vertical : Resources.Labels.Horizontal));
            this.WriteLiteral("\r\n\r\n");

            // If ShowNumberOfColumns is false, nothing follows the display-order row, and
            // NumberOfColumns is never read.
            if (Model.ShowNumberOfColumns)
            {
                this.Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.NumberOfColumns, Model.NumberOfColumns.ToString()));
            }
        }
    }
}
#pragma warning restore 1591
