/*
 * Renders a dialog for writing a new offline message or viewing an existing one, chosen by the
 * model's Id. Execute first sets the dialog layout and registers a "scripts" section holding the
 * offline messaging bundle and two objects of localized texts. It then writes a form whose content
 * and footer depend on the same Id == 0 test. That test gives editable recipients and body fields
 * with Send and Cancel; any other Id gives read-only sender, sent time, recipients and body with
 * only Close. The title uses a separate Id > 0 test, so a negative Id gets the new-message title
 * but the read-only body.
 */
namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    #line 2 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
   using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    using A4Survey.Areas.Messaging;
    using A4Survey.Areas.Messaging.Models.Offline;
    
    #line 3 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Messaging_Views_Offline_MessageEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Messaging.Models.Offline.MessageModel>
    {
        public _Page_Areas_Messaging_Views_Offline_MessageEditor_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

            #line 3 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"

            // The layout must be set before the page body finishes; the dialog layout then wraps
            // the body and decides where the scripts section appears.
            Layout = "~/Views/Shared/_LayoutDialog.cshtml";


            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


// This is the same bundle the offline list page loads.
Write(Scripts.Render("~/bundles/messaging/offline"));

// Unlike the list page, these labels go through Write, which HTML-encodes them. An apostrophe in a
// label therefore reaches the JavaScript string as an HTML entity such as &#39; and not as a plain
// character.
WriteLiteral("\r\n\r\n    <script>\r\n        var resources = {\r\n            \"Id\": \"");


            #line 10 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                             Write(Resources.Labels.Id);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");


            #line 11 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                               Write(Resources.Labels.Name);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Edit\": \"");


            #line 12 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                               Write(Resources.Labels.Edit);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");


            #line 13 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                 Write(Resources.Labels.Delete);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Save\": \"");


            #line 14 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                               Write(Resources.Labels.Save);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Cancel\": \"");


            #line 15 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                 Write(Resources.Labels.Cancel);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DataTableEditAlreadyActive\": \"");


            #line 16 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                                             Write(Resources.InlineTexts.DataTableEditAlreadyActive);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NameRequired\": \"");


            #line 17 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                   Write(Resources.ErrorMessages.NameRequired);

            #line default
            #line hidden
// The second object holds the title, message, confirm-button text and checkbox text for a delete
// confirmation.
WriteLiteral("\"\r\n        }\r\n\r\n        var confirmDeleteCategoriesResources = {\r\n            \"Ti" +
"tle\": \"");


            #line 21 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                               Write(Resources.Titles.DeleteItems);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");


            #line 22 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                  Write(Resources.BlockTexts.DeleteItems);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");


            #line 23 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                        Write(Resources.Labels.Delete);

            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");


            #line 24 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                                          Write(Resources.InlineTexts.DeleteItemsConfirmation);

            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");


            
            #line 27 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
  
    // BeginForm writes an opening form tag that posts back to the current URL. Disposing it at the
    // end of the using block writes the closing tag, so every element written inside the block
    // ends up in the form.
    using (Html.BeginForm())
    {

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact message-editor v-messageEditor\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header v-header fixed\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


                       // Id > 0 picks the Message title and anything else picks NewMessage. For
                       // example, Id 7 gives Message, Id 0 gives NewMessage, and Id -1 also gives
                       // NewMessage even though the branches below treat -1 as an existing
                       // message.
                       Write(Model.Id > 0 ? Resources.Titles.Message : Resources.Titles.NewMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");


            
            #line 35 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
             // Only Id exactly 0 counts as a new message and gets editable inputs.
             if (Model.Id == 0)
            {

            
            #line default
            #line hidden
            
            #line 37 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
       // Both the Recipients and RecipientsJson properties are passed, together with the
       // h-contactsMultiSelect hook class built by GetHtmlAttributes.
       Write(Html.SectionAutoCompleteFor(x => x.Recipients, x => x.RecipientsJson, Resources.Labels.Recipients, Html.GetHtmlAttributes("h-contactsMultiSelect")));

            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
       // The anonymous object becomes HTML attributes, giving the body textarea six rows.
       Write(Html.SectionTextAreaFor(x => x.Body, Resources.Labels.Body, new { rows = 6 }));

            
            #line default
            #line hidden
            
            #line 39 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                   
            }
            else
            {

            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
       // For an existing message every field is display-only, so nothing in the form can be edited
       // or sent.
       Write(Html.SectionDisplayTextFor(x => x.CreatedBy, Resources.Labels.From));

            
            #line default
            #line hidden
            
            #line 43 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
       Write(Html.SectionDisplayTextFor(x => x.CreatedOn, Resources.Labels.Sent));

            
            #line default
            #line hidden
            
            #line 44 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
       Write(Html.SectionDisplayTextFor(x => x.RecipientsLabel, Resources.Labels.Recipients));

            
            #line default
            #line hidden
            
            #line 45 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
       Write(Html.SectionDisplayTextFor(m => m.Body, Resources.Labels.Body));

            
            #line default
            #line hidden
            
            #line 46 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
                
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"footer fixed v-footer\"");

WriteLiteral(">\r\n");


            
            #line 50 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
             // This repeats the content's Id == 0 test, keeping the Send button paired with the
             // editable fields and Close with the read-only view.
             if (Model.Id == 0)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

WriteLiteral(" class=\"button primary h-saveButton button-send\"");

// WriteAttribute writes the value attribute from its prefix, suffix and the Send label. The false
// flag marks the label as a code value rather than literal text, so it is HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 2315), Tuple.Create("\"", 2345)
            
            #line 52 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2323), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Send
            
            #line default
            #line hidden
, 2323), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button h-cancelButton button-cancel\"");

// Cancel is a span, not a button, so clicking it never submits the form; it only returns the
// result of the client-side modalDialog.close call.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");


                                                                                                              Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 54 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
// The read-only view has no submit input, so Close is the only action it offers.
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button h-closeButton button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");


                                                                                                            Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");


            
            #line 57 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
            }

            
            #line default
            #line hidden
// These closing tags come before the end of the using block, so both divs close inside the form.
WriteLiteral("        </div>\r\n    </div>\r\n");


            
            #line 60 "..\..\Areas\Messaging\Views\Offline\MessageEditor.cshtml"
    }


            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
