/*
 * Renders the case-generator editor. It writes the number-of-cases, PIN and import-as-inactive
 * controls in sequence, then a rule and the confirm-email control. Each partial is handed the same
 * ImportSampleModel and writes into the response in call order. No file-upload control is rendered
 * on this page.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__CaseGeneratorTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__CaseGeneratorTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax. It throws InvalidCastException if the
        /// application object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_NumberOfCasesControl", Model);


WriteLiteral("\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CaseGeneratorTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CaseGeneratorTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);

            
            #line default
            #line hidden
// The rule separates the case-generation options above from the confirmation control that follows.
WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CaseGeneratorTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
        }
    }
}
