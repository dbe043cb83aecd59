/*
 * Renders the import editor as a fixed sequence of option controls bound to ImportSampleModel.
 * File upload comes first, then a rule. Next come importation type, update-responses base,
 * duplicate email, strata/quota definitions, case history, number of cases, PIN,
 * import-as-inactive and auto-generate questions. A second rule precedes the confirm-email
 * control, and the page ends with an empty mapping-table container. Every partial gets the same
 * model instance, and because RenderPartial writes directly to the output, reordering the calls
 * reorders the page.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__CommandCenterTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__CommandCenterTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the application object held by the request context to global_asax. If the
        /// application is of another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Execute builds the whole body and returns nothing. Its only inputs are Model and the
        /// view context, and all output goes to the page writer as each call runs.
        /// </summary>
        public override void Execute()
        {
            // The static-call form is equivalent to Html.RenderPartial. It resolves the partial by
            // name and throws InvalidOperationException if no view of that name can be found.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_FileUploadControl", Model);


WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportationTypeControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_UpdateResponsesBaseControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_DuplicateEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
// Each option control receives the same Model, so every control reads and binds the same import
// settings object.
Html.RenderPartial("ImportSampleEditors/Controls/_ImportStrataQuotaDefinitionsControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 14 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportCaseHistoryControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_NumberOfCasesControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 18 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 20 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 22 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_AutoGenerateQuestionsControl", Model);

            
            #line default
            #line hidden
// The second rule marks off the confirmation control from the import options above it.
WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 26 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

// The div is written with no content, so anything shown inside it is added from outside this page.
WriteLiteral(" class=\"section v-FieldVariableMappingTable\"");

WriteLiteral(">\r\n</div>");


            
            #line 29 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 29 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_CommandCenterTypeEditor.cshtml"
     
        }
    }
}
