/*
 * Renders the elimination settings of a questionnaire item as table rows from an EliminateIfModel.
 * The rows appear only when at least one elimination condition is set. Each row is a label and
 * value pair written through QuestionnaireStructureHelper.RenderSetValueRow. Two blank lines are
 * written afterwards in every case.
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
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/ControlsStructure/_EliminateIf.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_ControlsStructure__EliminateIf_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.EliminateIfModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ControlsStructure__EliminateIf_cshtml()
        {
        }
        protected global_asax ApplicationInstance { get => (global_asax)this.Context.ApplicationInstance; }
        public override void Execute()
        {
            

            // Either condition being non-null is enough to write all three rows, so the other
            // condition's row may get a null value. If both conditions are null, ExcludedFields is
            // not shown, even when it has a value.
            if (Model.EliminateIfAnswered != null || Model.EliminateIfNotAnswered != null)
            {
                #line 3 "..\..\Areas\Survey\Views\Questionnaire\ControlsStructure\_EliminateIf.cshtml"
  Write(QuestionnaireStructureHelper.RenderSetValueRow(Model.EliminateIfLabel, Model.EliminateIfAnswered));

                #line default
                #line hidden
                #line 4 "..\..\Areas\Survey\Views\Questionnaire\ControlsStructure\_EliminateIf.cshtml"
  Write(QuestionnaireStructureHelper.RenderSetValueRow(Model.EliminateIfNotLabel, Model.EliminateIfNotAnswered));

                #line default
                #line hidden
                #line 5 "..\..\Areas\Survey\Views\Questionnaire\ControlsStructure\_EliminateIf.cshtml"
  // The excluded-fields row is always written last, after the answered and not-answered rows.
  Write(QuestionnaireStructureHelper.RenderSetValueRow(Model.ExcludedFieldsLabel, Model.ExcludedFields));

                #line default
                #line hidden
            }

            // This output sits outside the if block, so it is written even when no rows are
            // rendered.
            this.WriteLiteral("\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
