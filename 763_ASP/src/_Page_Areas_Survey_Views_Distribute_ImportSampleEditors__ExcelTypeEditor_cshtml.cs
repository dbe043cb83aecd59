/*
 * Renders the Excel-style import editor in a fixed order. File upload and a rule come first,
 * followed by importation type, panelist link type, update-responses base and duplicate email. Two
 * inline checkboxes come next, for loop-mention mapping and dichotomized multiples, then the
 * header-row control, number of cases, PIN, import-as-inactive and auto-generate questions. An
 * empty mapping-table div sits between two rules, and the confirm-email control closes the page.
 * Partials share the same ImportSampleModel and write straight to the response, so output order
 * matches call order.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__ExcelTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__ExcelTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax. It throws InvalidCastException if
        /// the application is of another type.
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
            // Equivalent to Html.RenderPartial. It throws InvalidOperationException when the named
            // partial cannot be located.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_FileUploadControl", Model);


WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportationTypeControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
// The panelist link type control sits between importation type and update-responses base. Its
// position follows the order of these calls.
Html.RenderPartial("ImportSampleEditors/Controls/_LinkPanelistTypeControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_UpdateResponsesBaseControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_DuplicateEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");


            
            #line 15 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
// Unlike the partials, the two checkboxes are built inline. Each binds a model property by
// expression and takes a localized label, a v- CSS class, and attributes computed from
// Model.ReadOnly.
Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ImportLoopMentionMapping, Resources.Labels.ImportLoopMentionMapping, "v-ImportLoopMentionMapping", Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.DichotomizedMultiple, Resources.Labels.DichotomizedMultiple, "v-DichotomizedMultiple", Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 17 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
// The header-row option is rendered right after the checkboxes and before the case-count options.
Html.RenderPartial("ImportSampleEditors/Controls/_FirstLineContainsHeaderControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");


            
            #line 20 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_NumberOfCasesControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 22 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_PINControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 24 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ImportAsInactiveControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 26 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_AutoGenerateQuestionsControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<hr />\r\n\r\n<div");

// The mapping-table div is written with no content, so anything shown in it is supplied from
// outside this page.
WriteLiteral(" class=\"section v-FieldVariableMappingTable\"");

// Here the mapping table comes before the confirmation control and is bracketed by rules on both
// sides.
WriteLiteral(">\r\n</div>\r\n\r\n<hr />\r\n\r\n");


            
            #line 34 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ExcelTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
        }
    }
}
