/*
 * Renders the confirmation-email part of the import form. It holds a check box for ConfirmEmail, a
 * pair of radio buttons that choose the recipient type, and two recipient sections: one for typed
 * addresses and one for recipient lists. Both sections carry the v-recipientTypeContainer class
 * and a data-section value equal to the value attribute of one radio button, which ties each
 * button to its section. Only the section matching Model.RecipientType is visible on first render;
 * the other is written with display: none. Each section shows the validation message for its own
 * property.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Areas.Survey.Distribute;
    using A4Survey.Helpers;
    using A4Survey.Areas.Survey.Distribute.Models;
    using Evsano.API;
    using Evsano.API.Survey;
    using Evsano.API.Enums;

    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ConfirmEmailControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ConfirmEmailControl_cshtml()
        {
        }
        /// <summary>
        /// Execute writes the markup top to bottom in one pass. Many writes open a tag that a later
        /// write closes, so reordering or dropping one breaks the HTML.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
   Write(Html.SectionCheckBoxFor(x => x.ConfirmEmail, Labels.SendConfirmation, htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div class=\"section\">\r\n    <div class=\"title\">");

            
            #line 13 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                  Write(Labels.AdditionalRecipients);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n    <div class=\"field clearfix\">\r\n        <div class=\"value radio-buttons\">\r\n" +
"            <label>");

            
            #line 15 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
              // The explicit id keeps the two buttons bound to RecipientType from sharing an id.
              // The value attribute "addresses" is the same string as the data-section of the
              // addresses container.
              Write(Html.RadioButtonDisableableFor(x => x.RecipientType, EmailInvitationRecipientType.Addresses, Model.ReadOnly, new { @class = "h-recipientType", id = "RecipientType_Addresses", value = "addresses" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 15 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                                                                                                                                                                              // Written through Write, so this resource text is
                                                                                                                                                                              // HTML-encoded, whereas the label of the second
                                                                                                                                                                              // button goes through Html.Raw.
                                                                                                                                                                              Write(Resources.InlineTexts.EmailAddresses);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            <label>");

            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
              // Follows the same pattern as the first button: the id is RecipientType_Lists and
              // the value is "lists", which matches the data-section of the lists container.
              Write(Html.RadioButtonDisableableFor(x => x.RecipientType, EmailInvitationRecipientType.RecipientLists, Model.ReadOnly, new { @class = "h-recipientType", id = "RecipientType_Lists", value = "lists" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 16 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                                                                                                                                                                         // Html.Raw writes this resource text unencoded, so
                                                                                                                                                                         // any markup it holds reaches the page as HTML.
                                                                                                                                                                         Write(Html.Raw(Resources.InlineTexts.CopyDistributionList));

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"section v-recipientTypeCo" +
"ntainer\"");

WriteLiteral(" data-section=\"addresses\"");

WriteLiteral(" style=\"display: ");

            
            #line 21 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                               // Visible only when RecipientType equals Addresses. If
                               // RecipientType equals neither enum value tested here, both
                               // containers are written hidden.
                               Write(Model.RecipientType == EmailInvitationRecipientType.Addresses? "block" : "none");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n    <div class=\"title\">&nbsp;</div>\r\n    <div class=\"field clearfix\">\r\n        <" +
"div class=\"value\">\r\n");

WriteLiteral("            ");

            
            #line 25 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
       // The text area gets the same Model.ReadOnly flag as the radio buttons, and it shows five
       // rows.
       Write(Html.TextAreaDisableableFor(x => x.EmailAddresses, Model.ReadOnly, new { @class = "address-list", rows = 5}));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div><span class=\"v-emails-count\">");

            
            #line 26 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                                        // The count is taken from EmailAddressesList with LINQ
                                        // Count(), not from the text area's raw text. For example,
                                        // with three entries in that list the line reads "3"
                                        // followed by the EmailAddresses label.
                                        Write(Model.EmailAddressesList.Count());

            
            #line default
            #line hidden
WriteLiteral("</span> ");

            
            #line 26 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                                                                                Write(Resources.Labels.EmailAddresses);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div class=\"error\">");

            
            #line 27 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                         // Shows any model-state error recorded for EmailAddresses, inside this
                         // section's error div.
                         Write(Html.ValidationMessageFor(x => x.EmailAddresses));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"section v-recipientTypeCo" +
"ntainer\"");

WriteLiteral(" data-section=\"lists\"");

WriteLiteral(" style=\"display: ");

            
            #line 33 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                      // Mirrors the addresses test: this section is visible only when
                      // RecipientType is RecipientLists.
                      Write(Model.RecipientType == EmailInvitationRecipientType.RecipientLists? "block" : "none");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n    <div class=\"title\">&nbsp;</div>\r\n    <div class=\"field clearfix\">\r\n        <" +
"div class=\"value\">\r\n            <div class=\"recipient-list\">\r\n");

WriteLiteral("                ");

            
            #line 37 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
           // The check-box list is bound to RecipientList, with its choices taken from
           // AvailableRecipientLists, and is written inside the recipient-list div.
           Write(Html.CheckBoxListFor(x => x.RecipientList, Model.AvailableRecipientLists, "Id", "Label", null, false));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div><div class=\"button important h-createRecip" +
"ientList\">");

            
            #line 39 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                                                                                                  // The button is a plain div with the
                                                                                                  // h-createRecipientList class and the NewList label.
                                                                                                  // There is no link or form action in this markup.
                                                                                                  Write(Labels.NewList);

            
            #line default
            #line hidden
WriteLiteral("</div></div>\r\n            <div class=\"error\">");

            
            #line 40 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ConfirmEmailControl.cshtml"
                         // Error text for RecipientList appears here, so each container displays
                         // only its own property's message.
                         Write(Html.ValidationMessageFor(x => x.RecipientList));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
