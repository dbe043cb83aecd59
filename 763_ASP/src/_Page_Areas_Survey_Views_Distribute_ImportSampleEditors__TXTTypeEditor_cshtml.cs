/*
 * Renders the text-file import editor in a fixed order. It writes file upload, a rule, then
 * importation type, update-responses base, duplicate email, header-row, number of cases, PIN and
 * import-as-inactive controls. An empty mapping-table div sits between two rules, and the
 * confirm-email control comes last. Each partial receives the same ImportSampleModel and writes
 * directly to the response, so moving a call moves its section on the page.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__TXTTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__TXTTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current application object to global_asax. It throws InvalidCastException if
        /// the application is of a different type.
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
            // Equivalent to Html.RenderPartial. If no partial with this name is found, it throws
            // InvalidOperationException.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_FileUploadControl", Model);


WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportationTypeControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_UpdateResponsesBaseControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_DuplicateEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
// The header-row option comes after the duplicate-email control and before the case-count options,
// matching the call order.
Html.RenderPartial("ImportSampleEditors/Controls/_FirstLineContainsHeaderControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 14 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_NumberOfCasesControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 18 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<hr />\r\n\r\n<div");

// The div is written empty, so whatever is displayed inside it is added from outside this page.
WriteLiteral(" class=\"section v-FieldVariableMappingTable\"");

// The mapping table is closed and followed by a rule, which separates it from the confirm-email
// control rendered last.
WriteLiteral(">\r\n</div>\r\n\r\n<hr />\r\n\r\n");


            
            #line 24 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_TXTTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
        }
    }
}
