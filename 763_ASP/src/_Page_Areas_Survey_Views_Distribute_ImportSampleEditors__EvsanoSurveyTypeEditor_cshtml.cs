/*
 * Renders the editor for this survey import type. It begins with file upload and a rule, then
 * lists the importation type, update-responses base, duplicate email, strata/quota definitions,
 * case history, number of cases, PIN, import-as-inactive and auto-generate questions controls. A
 * rule and the confirm-email control follow, and an empty mapping-table div closes the output. All
 * partials share one ImportSampleModel, and since each writes to the response immediately, the
 * order of the calls is the order on the page.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__EvsanoSurveyTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__EvsanoSurveyTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax. The cast throws InvalidCastException
        /// when the application object has a different type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Execute writes the complete markup into the page writer. It depends only on Model and
        /// the current view context.
        /// </summary>
        public override void Execute()
        {
            // Calling the extension method statically behaves like Html.RenderPartial. An unknown
            // partial name makes it throw InvalidOperationException before any later output is
            // written.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_FileUploadControl", Model);


WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
// Each control below gets the same Model reference, so all of them bind against the same import
// settings.
Html.RenderPartial("ImportSampleEditors/Controls/_ImportationTypeControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_UpdateResponsesBaseControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_DuplicateEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportStrataQuotaDefinitionsControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 14 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportCaseHistoryControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_NumberOfCasesControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 18 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 20 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 22 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_AutoGenerateQuestionsControl", Model);

            
            #line default
            #line hidden
// The rule visually separates the import options from the confirm-email control rendered next.
WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 26 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

// The container is emitted empty. Any content that later appears in it comes from outside this
// page.
WriteLiteral(" class=\"section v-FieldVariableMappingTable\"");

WriteLiteral(">\r\n</div>");


            
            #line 29 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 29 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_EvsanoSurveyTypeEditor.cshtml"
     
        }
    }
}
