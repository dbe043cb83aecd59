/*
 * Renders the archive-import editor as HTML. It writes the file-upload control, a rule, the
 * confirm-email control and another rule, then a bold section holding a localized note. Each
 * partial receives the same ImportSampleModel.
 */
using System.Web.Mvc.Html;

namespace ASP
{
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__ArchiveTypeEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors__ArchiveTypeEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current application object to global_asax. The cast throws
        /// InvalidCastException if the running application is of another type.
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
            // RenderPartial writes straight to the page's output writer, so partials and literals
            // appear on the page in exactly the order of these calls.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "ImportSampleEditors/Controls/_FileUploadControl", Model);


WriteLiteral("\r\n\r\n<hr />\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ArchiveTypeEditor.cshtml"
Html.RenderPartial("ImportSampleEditors/Controls/_ConfirmEmailControl", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<hr />\r\n\r\n<div");

WriteLiteral(" class=\"section label-bold\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");


            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ArchiveTypeEditor.cshtml"
// Write HTML-encodes the resource text, while WriteLiteral emits its markup verbatim, so the note
// cannot inject tags.
Write(Resources.InlineTexts.FilesNotIncludeImported);

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ArchiveTypeEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\_ArchiveTypeEditor.cshtml"
     
        }
    }
}
