/*
 * Renders the confirmation dialog for deleting a client, inside the dialog layout. The page writes
 * a form with four parts: a title that joins a localized heading with the client's name, a hidden
 * client id, a text box for a confirmation code, and a footer with confirm and cancel controls.
 * Submitting posts the client id and the confirmation code back together. Cancel closes the dialog
 * in the browser without posting. The page reads Model.ClientName, so it needs a non-null model.
 */
using System.Web.Mvc.Html;
using A4Survey.Helpers;

namespace ASP {
    
    
    /// <summary>
    ///_Page_Areas_Admin_Views_General_DeleteClientEditor_cshtml
    /// </summary>
    public class _Page_Areas_Admin_Views_General_DeleteClientEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.Models.DeleteClientModel> {
        
        public _Page_Areas_Admin_Views_General_DeleteClientEditor_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax. The cast throws if the running
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {



            // The layout is set before any output, so everything written below is placed inside
            // the dialog layout.
            this.Layout = "~/Views/Shared/_LayoutDialog.cshtml";
            

WriteLiteral("\r\n\r\n");

            
            #line 8 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
   // BeginForm with no arguments targets the current action. Disposing it at the end of the using
   // block writes the closing form tag, so the fields and the submit button must stay inside this
   // block to be posted.
   using (Html.BeginForm()) {

            
            #line default
            #line hidden
WriteLiteral("    <div id=\"ClientEditor\" class=\"modernEditor compact\">\r\n        <div class=\"header v" +
"-header\">\r\n            <div class=\"title\">");

            
            #line 11 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
                                          Write(Resources.Titles.DeleteClient);

            
            #line default
            #line hidden
WriteLiteral(" - ");

            
            #line 11 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
                                                                                   // Write HTML-encodes the client name before it goes
                                                                                   // into the title.
                                                                                   Write(Model.ClientName);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 14 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
   // Sends the client id back on submit, so the posting action knows which client the confirmation
   // code refers to.
   Write(Html.HiddenFor(x => x.ClientId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div id=\"ClientEditorContainer\" class=\"content\">\r\n");

WriteLiteral("            ");

            
            #line 17 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
       Write(Html.SectionTextBoxFor(x => x.ConfirmationCode, Resources.Labels.ConfirmCode));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"footer fixed\">\r\n            <input ty" +
"pe=\"submit\" id=\"submit\" class=\"button primary v-confirmButton button-confirm\"" +
" value=\"");

            
            #line 20 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
                                                                                                                                                                                                                                                                                    Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
// Cancel is a span rather than a button, so clicking it never submits the form. It only returns
// the result of modalDialog.close().
WriteLiteral("\" />\r\n            <span class=\"link-button button-cancel\" onclick=\"return modalDi" +
"alog.close()\">");

            
            #line 21 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
                                                                                 Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 23 "..\..\Areas\Admin\Views\General\DeleteClientEditor.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
