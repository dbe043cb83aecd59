/*
 * Renders the editor for importing open-ended answers for coding. It shows file upload, a rule,
 * the delimiter control and a radio-button section for DuplicateCodeBehavior. A variable section
 * follows, with a label, a disabled VariableName textbox, a select button shown only when the
 * model is not read-only, and a validation message. A rule and the confirm-email control end the
 * page.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__OpenEndForCodingTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__OpenEndForCodingTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax. The cast throws InvalidCastException
        /// if the application object is of another type.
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
            // Behaves like Html.RenderPartial and writes directly to the output. An unknown
            // partial name throws InvalidOperationException.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_FileUploadControl", Model);


WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_FileDelimiterControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
// Writes a section bound to DuplicateCodeBehavior, passing a localized label as its caption.
Write(A4Survey.Helpers.SectionHelpers.SectionEnumRadioButtonListFor(Html, x => x.DuplicateCodeBehavior, Resources.Labels.DuplicateCodeBehavior,""));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
                    // LabelFor returns an MvcHtmlString, so Write emits it as markup instead of
                    // encoding it a second time.
                    Write(Html.LabelFor(x => x.VariableName, Resources.Labels.Variable));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">");


            
            #line 11 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
                      // The anonymous object's property becomes a disabled attribute. Browsers do
                      // not submit disabled inputs, so this textbox never posts VariableName back
                      // with the form.
                      Write(Html.TextBoxFor(x => x.VariableName, new { Disabled = "Disabled" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
             // When Model.ReadOnly is true the select button is left out entirely, and the
             // variable field stays visible but cannot be changed from here.
             if (!Model.ReadOnly)
            {
            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"button h-selectOEVariable\"");

WriteLiteral(">");


            
            #line 14 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
                                               Write(Resources.Labels.SelectVariable);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 15 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");


            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
                                  // ValidationMessageFor renders any ModelState error recorded for
                                  // VariableName and writes an empty message element when there is
                                  // none.
                                  Write(Html.ValidationMessageFor(x => x.VariableName));

            
            #line default
            #line hidden
// Closes the field and section divs opened above, then writes the rule that separates them from
// the confirmation control.
WriteLiteral("</div>\r\n    </div>\r\n</div>\r\n\r\n<hr />\r\n\r\n");


            
            #line 22 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_OpenEndForCodingTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
        }
    }
}
