/*
 * Renders the email invitation wizard for one survey distribution from an EmailDistributionModel,
 * as a single POST form split into four pages. Execute first registers a scripts section that
 * exposes localized strings to client script and a styles section, then writes the form: page 1
 * for recipients and sender, page 2 for message and schedule, page 3 for an empty preview, and
 * page 4 for advanced options. Model.Disabled switches the whole wizard to a read-only view: Close
 * replaces Cancel, the submit input is omitted and each Disableable helper receives the flag.
 * Server-side conditions only choose which blocks start visible; nothing here moves between pages,
 * so later switching depends on script keyed to the h- and v- classes and data-index values.
 * Hidden fields at the end send identifiers and summary values back with the post.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Linq;
    using System.Linq.Expressions;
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
    using TelvoTia;
    using Evsano.API;
    using Evsano.API.Enums;
    using Evsano.API.Survey;
    using Evsano.Resources;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
    using A4Survey.Areas.Survey.Distribute.Models;
    
    #line default
    #line hidden
    using A4Survey.Helpers;
    
    /// <summary>
    /// View page strongly typed to EmailDistributionModel, so every Model access below reads that
    /// type's properties. Html helpers built from lambdas such as x =&gt; x.Name take their input
    /// names from the property path, which is what lets the posted form bind back to the same model
    /// type.
    /// </summary>
    public class _Page_Areas_Survey_Views_Distribute_EmailDistributionWizard_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.EmailDistributionModel>
    {
        /// <summary>
        /// Empty constructor: the page keeps no state of its own, and all output is produced when
        /// the framework calls Execute.
        /// </summary>
        public _Page_Areas_Survey_Views_Distribute_EmailDistributionWizard_cshtml()
        {
        }
        /// <summary>
        /// Typed access to the running application object. The cast is a plain reference cast, so
        /// if Context.ApplicationInstance is not a global_asax it throws InvalidCastException.
        /// Execute never reads this property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page in document order. WriteLiteral emits markup unchanged, while
        /// Write HTML-encodes its argument unless the value is already an IHtmlString, for example
        /// one from Html.Raw or an Html helper. Any reordering of these calls reorders the emitted
        /// HTML and can break the element nesting.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");


// Registers the "scripts" section instead of writing it here. The lambda runs only when the layout
// renders that section, so its output lands wherever the layout places it, not at this point in
// the body.
DefineSection("scripts", () => {
WriteLiteral("\r\n    ");


            
            #line 3 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
// Emits the script tags for the distribute bundle. Depending on the bundling optimization setting,
// this is either one combined bundle URL or one tag per file.
Write(Scripts.Render("~/bundles/survey/distribute"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a global JavaScript object that holds the title, message and button text for a
// delete-sender confirmation. Each value is written between double quotes inside a script literal,
// so the inserted resource text must be valid inside a JavaScript string.
WriteLiteral(">\r\n        var confirmDeleteSenderResources = {\r\n            \"Title\": \"");

            
            #line 8 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                 // Html.Raw inserts the resource text without HTML encoding, so characters such as
                 // & or < reach the script exactly as stored in the resource.
                 Write(Html.Raw(Resources.Titles.DeleteEmail));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 9 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                     Write(Html.Raw(Resources.BlockTexts.DeleteEmail));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 10 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                          // This value goes through Write, not Html.Raw, so it is HTML-encoded. A
                          // character such as & would arrive in the script as its entity text.
                          Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
// Closes the delete object and starts a second global object for the overwrite-template
// confirmation. Besides title and message, this one carries text for a confirmation checkbox.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmOverwriteTemplateResources = {\r\n            \"Title\": \"");

            
            #line 14 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                 Write(Html.Raw(Resources.Titles.OverwriteEmailTemplate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 15 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                     Write(Html.Raw(Resources.BlockTexts.OverwriteEmailTemplate));

            
            #line default
            #line hidden
WriteLiteral("\",            \r\n            \"CheckBoxText\": \"");

            
            #line 16 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                          // Written through Write, so it is HTML-encoded, unlike the Html.Raw
                          // title and message in the same object.
                          Write(Resources.InlineTexts.OverwriteEmailTemplateConfirmation);

            
            #line default
            #line hidden
// Defines a global string variable holding the "distribution required" error text. Nothing in this
// view reads it.
WriteLiteral("\"\r\n        };\r\n\r\n        \r\n        var missingListSelectionMessage = \"");

            
            #line 20 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.Raw(Resources.ErrorMessages.DistributionRequired));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        \r\n    </script>\r\n");

}
);

WriteLiteral("\r\n");


// Registers the "styles" section. As with scripts, the layout decides where its stylesheet links
// appear.
DefineSection("styles", () => {
WriteLiteral("\r\n    ");


            
            #line 23 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
// Emits the link tags for the distribute stylesheet bundle.
Write(Styles.Render("~/Content/Style/Survey/Distribute/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

}
);

WriteLiteral("\r\n");


            
            #line 26 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
 // Opens a form with no arguments, so it posts back to the URL of the current request with method
 // POST. Disposal at the end of the using block writes the closing form tag, which means every
 // input written inside the block belongs to this form and is sent with it.
 using (Html.BeginForm())
{

            
            #line default
            #line hidden
// Root container of the wizard. The header, toolbar, breadcrumb, pages and hidden fields below are
// all nested inside it.
WriteLiteral("    <div");

WriteLiteral(" class=\"v-emailWizard\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 28 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
       // Renders the _MainHeader partial. With no model argument it receives this page's model and
       // view data.
       Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 30 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // The link goes to the Index action of the Distribute controller, with the survey id as
           // the route value. Its caption depends on the mode: with Disabled true it reads Close,
           // otherwise Cancel, because a read-only view has nothing to discard.
           Write(Html.ActionLink(Model.Disabled ? Resources.Labels.Close : Resources.Labels.Cancel, "Index", "Distribute", new { id = Model.SurveyId }, new { @class = "link-button" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

// The previous-step control starts with the hidden class, since the wizard opens on page 1. Both
// the previous and next controls are plain divs, so clicking them never submits the form by
// itself.
WriteLiteral(" class=\"button h-prev-button hidden\"");

WriteLiteral(">");

            
            #line 31 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                   Write(Resources.Labels.PreviousStep);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

// Next-step control. The button-next and h-next-button classes are its hooks; it carries no link
// or form action.
WriteLiteral(" class=\"button important h-next-button button-next\"");

WriteLiteral(">");

            
            #line 32 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                            Write(Resources.Labels.NextStep);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                
            
            #line default
            #line hidden
            
            #line 33 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                 // The submit input exists only when the wizard is editable. With Disabled true,
                 // the page offers no way to post changes.
                 if (!Model.Disabled)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

// The submit starts hidden. It is the only input of type submit in the form, so it is the only
// element here that sends the form on a click.
WriteLiteral(" class=\"button primary v-submit-button hidden button-send\"");

// Writes the value attribute with the localized Send label. The numeric pairs are source positions
// that do not change the emitted text, and the label is attribute-encoded because it is not a
// literal.
WriteAttribute("value", Tuple.Create(" value=\"", 1792), Tuple.Create("\"", 1822)
            
            #line 35 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create("", 1800), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Send
            
            #line default
            #line hidden
, 1800), false)
);

WriteLiteral(" />\r\n");

            
            #line 36 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n            <h1>");

            
            #line 39 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
            // Picks the heading prefix from three cases. With Disabled true it is always the view
            // text. Otherwise an edit prefix is used when DistributionId is greater than zero, and
            // a new prefix when it is not. For example, DistributionId 12 gives edit; a null
            // DistributionId makes the lifted comparison false and gives new.
            Write(!Model.Disabled ? (Model.DistributionId > 0 ? Resources.InlineTexts.EditEmailInvitationFor : Resources.InlineTexts.NewEmailInvitationFor) : Resources.InlineTexts.ViewEmailInvitationFor);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 39 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                // Appends the survey name, HTML-encoded, after a
                                                                                                                                                                                                                // single space; the heading closes with a period.
                                                                                                                                                                                                                Write(Model.SurveyName);

            
            #line default
            #line hidden
WriteLiteral(".</h1>\r\n            <ul");

// Step list across the top. Each item's data-index, from 1 to 4, matches the data-index of a page
// div below. Only the first item carries the current class in the markup.
WriteLiteral(" class=\"breadcrumb\"");

WriteLiteral(">\r\n                <li");

WriteLiteral(" class=\"current\"");

WriteLiteral(" data-index=\"1\"");

WriteLiteral("><span>1. ");

            
            #line 41 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                             Write(Resources.Labels.To);

            
            #line default
            #line hidden
WriteLiteral(" / ");

            
            #line 41 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                      Write(Resources.Labels.From);

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n                <li");

WriteLiteral(" data-index=\"2\"");

WriteLiteral("><span>2. ");

            
            #line 42 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Resources.Labels.Message);

            
            #line default
            #line hidden
WriteLiteral(" / ");

            
            #line 42 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                               Write(Resources.Labels.Schedule);

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n                <li");

WriteLiteral(" data-index=\"3\"");

WriteLiteral("><span>3. ");

            
            #line 43 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n                <li");

WriteLiteral(" data-index=\"4\"");

WriteLiteral("><span>4. ");

            
            #line 44 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Resources.Labels.Advanced);

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n            </ul>\r\n            <div");

WriteLiteral(" class=\"wizard\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 47 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
               // Validation summary helper placed inside the wizard body but outside every page
               // div, so the summary is in the markup whichever page is showing.
               Write(Html.ValidationSummaryForXSS(true, string.Empty));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <div");

WriteLiteral(" class=\"page\"");

WriteLiteral(" data-index=\"1\"");

// Page 1 is the only page written without display:none, so it is the page visible when the form
// first loads or is redisplayed after a failed post.
WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"title\"");

// Section numbers 1 to 7 run across all pages and are independent of the page index. Page 1 holds
// sections 1 to 3.
WriteLiteral(">1. ");

            
            #line 51 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                              Write(Resources.InlineTexts.NameYourInvitation);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

// The asterisk span marks a required field visually only. The v-requiredField class on the
// matching input is what identifies it in markup.
WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 53 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                             // The label's for attribute comes from the Name
                                                                                                                             // property, so it points at the text box that the
                                                                                                                             // next helper renders for the same expression.
                                                                                                                             Write(Html.LabelFor(x => x.Name, Resources.Labels.Name + ":"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 55 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // The name box receives Model.Disabled, so it is locked in
                                       // read-only mode. Its html attributes cap input at 50
                                       // characters in the browser, and v-requiredField tags it
                                       // for required-field handling.
                                       Write(Html.TextBoxDisableableFor(x => x.Name, Model.Disabled, new { maxlength = 50, size = 50, @class = "v-requiredField input-name" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 56 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         // Shows any model-state error recorded for Name. It
                                                         // is empty when the page is first shown without a
                                                         // failed post.
                                                         Write(Html.ValidationMessageFor(x => x.Name));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 60 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Html.LabelFor(x => x.Description, Resources.Labels.Description + ":"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 61 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                  // The description box also caps input at 50 characters. It has
                                  // no required marker and no v-requiredField class, so it may be
                                  // left blank.
                                  Write(Html.TextBoxDisableableFor(x => x.Description, Model.Disabled, new { maxlength = 50, @class = "input-description" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                    </div>\r\n                                </" +
"div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">2. ");

            
            #line 66 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                Write(Resources.Labels.To);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                <div");

// Recipient section. The three radios below choose which of the three data-section containers is
// relevant.
WriteLiteral(" class=\"content clearfix v-recipientTypeContainer\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span></div>\r\n                                        <div");

WriteLiteral(" class=\"value radio-buttons\"");

WriteLiteral(">\r\n                                            <label>");

            
            #line 69 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        // Each radio posts its enum value for RecipientType, so
                                        // exactly one recipient type is submitted. Each radio's
                                        // custom for attribute ("addresses", "lists" or "sample")
                                        // equals the data-section of the container it belongs to.
                                        Write(Html.RadioButtonDisableableFor(x => x.RecipientType, EmailInvitationRecipientType.EmailAddress, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Addresses", @for = "addresses" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 69 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                                                     Write(Resources.InlineTexts.EmailAddresses);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                            <label>");

            
            #line 70 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        // Recipient-list option; it pairs with the container whose
                                        // data-section is "lists".
                                        Write(Html.RadioButtonDisableableFor(x => x.RecipientType, EmailInvitationRecipientType.RecipientLists, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Lists", @for = "lists" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 70 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                                                            Write(Resources.InlineTexts.DistributionList);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                            <label>");

            
            #line 71 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        // Respondent-filter option; it pairs with the container
                                        // whose data-section is "sample".
                                        Write(Html.RadioButtonDisableableFor(x => x.RecipientType, EmailInvitationRecipientType.RespondentFilter, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_RespondentSample", @for = "sample" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 71 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                                                                               Write(Resources.Labels.UseSample);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                        </div>\r\n                                    </" +
"div>\r\n                                    <div");

WriteLiteral(" class=\"v-recipientTypeContainer\"");

WriteLiteral(" data-section=\"addresses\"");

// Sets the starting display from the model, so a redisplayed form opens on the chosen recipient
// type. For example, RecipientType RecipientLists writes display: none here, display: block on the
// lists container, and display: none on the sample container.
WriteAttribute("style", Tuple.Create(" style=\"", 5814), Tuple.Create("\"", 5914)
, Tuple.Create(Tuple.Create("", 5822), Tuple.Create("display:", 5822), true)
            
            #line 73 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 5830), Tuple.Create<System.Object, System.Int32>(Model.RecipientType == EmailInvitationRecipientType.EmailAddress ? "block" : "none"
            
            #line default
            #line hidden
, 5831), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                            <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");

            
            #line 76 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // Free-text area for recipient addresses. It is locked
                                           // when Disabled and carries v-requiredField. The cols
                                           // value of 5 only sets the visible width.
                                           Write(Html.TextAreaDisableableFor(x => x.EmailAddresses, Model.Disabled, new { @class = "address-list v-requiredField input-email", cols = 5 }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                <div><span");

WriteLiteral(" class=\"v-emails-count\"");

WriteLiteral(">");

            
            #line 77 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                // Writes the current address count computed on the
                                                                                                // server. Count() enumerates EmailAddressesList, and
                                                                                                // it throws ArgumentNullException if that property
                                                                                                // returns null.
                                                                                                Write(Model.EmailAddressesList.Count());

            
            #line default
            #line hidden
WriteLiteral("</span> ");

            
            #line 77 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                             Write(Resources.Labels.EmailAddresses);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 78 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                             // Error slot for EmailAddresses, filled from model
                                                             // state after a failed post.
                                                             Write(Html.ValidationMessageFor(x => x.EmailAddresses));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                            </div>\r\n                              " +
"          </div>\r\n                                    </div>\r\n                                   " +
" <div");

WriteLiteral(" class=\"v-recipientTypeContainer\"");

WriteLiteral(" data-section=\"lists\"");

// The lists container is shown only when RecipientType is RecipientLists, using the same
// block/none rule as the other two containers.
WriteAttribute("style", Tuple.Create(" style=\"", 6843), Tuple.Create("\"", 6948)
, Tuple.Create(Tuple.Create("", 6851), Tuple.Create("display:", 6851), true)
            
            #line 80 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 6859), Tuple.Create<System.Object, System.Int32>(Model.RecipientType == EmailInvitationRecipientType.RecipientLists ? "block" : "none"
            
            #line default
            #line hidden
, 6860), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                            <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n                                                <div");

WriteLiteral(" class=\"recipient-list\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                    ");

            
            #line 83 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                               // Writes one checkbox per entry of
                                               // AvailableRecipientLists. The property named "Id"
                                               // supplies each value and "Label" each caption, and
                                               // the checked values bind to RecipientList. Unlike
                                               // the fields around it, this helper is not given
                                               // Model.Disabled.
                                               Write(Html.CheckBoxListFor(x => x.RecipientList, Model.AvailableRecipientLists, "Id", "Label", null, false));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                </div>\r\n                             " +
"                   <div>\r\n                                                    <div");

// Control for creating a recipient list. It is a div, not a link, so it leaves the page only if
// script acts on it.
WriteLiteral(" class=\"button important h-createRecipientList\"");

WriteLiteral(">");

            
            #line 85 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                        Write(Resources.Labels.NewList);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                                </div>\r\n                         " +
"                       <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 87 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                             Write(Html.ValidationMessageFor(x => x.RecipientList));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                            </div>\r\n                              " +
"          </div>\r\n                                    </div>\r\n                                   " +
" <div");

WriteLiteral(" class=\"field clearfix v-recipientTypeContainer\"");

WriteLiteral(" data-section=\"sample\"");

// The sample container is visible only for the RespondentFilter type, so exactly one of the three
// recipient containers starts as block.
WriteAttribute("style", Tuple.Create(" style=\"", 8066), Tuple.Create("\"", 8173)
, Tuple.Create(Tuple.Create("", 8074), Tuple.Create("display:", 8074), true)
            
            #line 89 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 8082), Tuple.Create<System.Object, System.Int32>(Model.RecipientType == EmailInvitationRecipientType.RespondentFilter ? "block" : "none"
            
            #line default
            #line hidden
, 8083), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n                                            <div>\r\n                                     " +
"           <div");

// Builds the class list from the fixed "button h-useSample" and adds "disabled" when the model is
// disabled. For example, with Disabled true the element gets class "button h-useSample disabled";
// with Disabled false no extra class name is added.
WriteAttribute("class", Tuple.Create(" class=\"", 8414), Tuple.Create("\"", 8476)
            , Tuple.Create(Tuple.Create("", 8422), Tuple.Create("button", 8422), true)
            
            #line 93 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
            , Tuple.Create(Tuple.Create(" ", 8428), Tuple.Create("h-useSample", 8429), true)
, Tuple.Create(Tuple.Create(" ", 8440), Tuple.Create<System.Object, System.Int32>(Model.Disabled ? "disabled" : ""
            
            #line default
            #line hidden
, 8441), false)
);

WriteLiteral(">");

            
            #line 93 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                  Write(Resources.Labels.RespondentFilter);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("                                                ");

            
            #line 94 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // The filter value is written with plain TextBoxFor and
                                           // is never passed Model.Disabled. It carries
                                           // phantom-element and v-requiredField classes, and its
                                           // value posts back as RespondentFilter.
                                           Write(Html.TextBoxFor(x => x.RespondentFilter, new { @class = "v-requiredField phantom-element" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </div>\r\n                                   " +
"         <div");

WriteLiteral(" class=\"field sample-details v-sampleDetails\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");

            
            #line 96 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // Inserts RespondentFilterSummary as raw markup, so any
                                           // HTML it contains is rendered, not displayed as text.
                                           // The same value also travels back in a hidden field
                                           // near the end of the form.
                                           Write(Html.Raw(Model.RespondentFilterSummary));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </div>\r\n                                   " +
"         <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 97 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                             Write(Html.ValidationMessageFor(x => x.RespondentFilter));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                              " +
"      </div>\r\n                                    <div");

WriteLiteral(" class=\"v-useExclusionListContainer field clearfix\"");

// Inverse of the sample container. The exclusion-list option starts visible for email addresses
// and recipient lists, and hidden for RespondentFilter. For example, RecipientType EmailAddress
// gives display: block.
WriteAttribute("style", Tuple.Create(" style=\"", 9258), Tuple.Create("\"", 9365)
, Tuple.Create(Tuple.Create("", 9266), Tuple.Create("display:", 9266), true)
            
            #line 99 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 9274), Tuple.Create<System.Object, System.Int32>(Model.RecipientType == EmailInvitationRecipientType.RespondentFilter ? "none" : "block"
            
            #line default
            #line hidden
, 9275), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 102 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // Because the expression goes through AdvancedOptions, the
                                       // checkbox is named AdvancedOptions.UseExclusionList and
                                       // binds into the nested options object on post.
                                       Write(Html.CheckBoxDisableableFor(x => x.AdvancedOptions.UseExclusionList, Model.Disabled));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                            ");

            
            #line 103 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.LabelFor(x => x.AdvancedOptions.UseExclusionList, Resources.Labels.UseExclusionList));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        </div>\r\n                                   " +
" </div>\r\n                                </div>\r\n                            </div>\r\n    " +
"                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">3. ");

            
            #line 109 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                Write(Resources.Labels.From);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 111 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                          // Outgoing mail configuration field. Its label uses
                                                                                                                                                          // Resources.Titles instead of Labels, and it is
                                                                                                                                                          // marked required.
                                                                                                                                                          Write(Html.LabelFor(x => x.OutgoingMailConfigurationName, Resources.Titles.Outgoing + ":"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        <div");

WriteLiteral(" class=\"value v-outgoingMailConfigurationValueContainer\"");

WriteLiteral(">\r\n                                            <div>\r\n");

WriteLiteral("                                                ");

            
            #line 114 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // The visible box is bound to the configuration name.
                                           // An html attribute named value carrying
                                           // OutgoingMailConfigurationId is also passed to the
                                           // helper, and the id itself is posted through the
                                           // hidden field two steps below.
                                           Write(Html.TextBoxDisableableFor(x => x.OutgoingMailConfigurationName, Model.Disabled, new { @class = "v-outgoingMailConfigsAutocomplete v-requiredField", value = Model.OutgoingMailConfigurationId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                <div");

WriteLiteral(" class=\"error v-outgoingMailConfigs\"");

WriteLiteral(">");

            
            #line 115 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                              Write(Html.ValidationMessageFor(x => x.OutgoingMailConfigurationName));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("                                                ");

            
            #line 116 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // Hidden copy of the configuration id, so the post
                                           // carries the id as well as the name typed into the
                                           // visible box.
                                           Write(Html.HiddenFor(x => x.OutgoingMailConfigurationId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                                ");

            
            #line 117 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // Hidden survey id. The form posts back to the current
                                           // URL, and this field puts the survey id into the
                                           // posted fields as well.
                                           Write(Html.HiddenFor(x => x.SurveyId));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </div>\r\n                                " +
"            <div>\r\n");

WriteLiteral("                                                ");

            
            #line 120 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // Plain CheckBoxFor, not given Model.Disabled. The
                                           // standard helper also writes a hidden false input with
                                           // the same name, so an unchecked box still posts false.
                                           Write(Html.CheckBoxFor(x => x.SetOutgoingMailConfigurationAsSurveyDefault));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                                ");

            
            #line 121 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           Write(Html.LabelFor(x => x.SetOutgoingMailConfigurationAsSurveyDefault, Resources.Labels.SetOutgoingMailConfigurationAsSurveyDefault));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </div>\r\n                                   " +
" </div>\r\n                                    </div>\r\n                                   " +
" <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 126 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                        Write(Html.LabelFor(x => x.SenderEmail, Resources.Labels.SenderEmailAddress + ":"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 128 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // Sender address box with autocomplete and required hooks.
                                       // SenderEmail is bound and is also handed to the helper
                                       // again as an explicit value attribute.
                                       Write(Html.TextBoxDisableableFor(x => x.SenderEmail, Model.Disabled, new { @class = "v-senderEmailsAutocomplete v-requiredField", value = Model.SenderEmail }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 129 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         Write(Html.ValidationMessageFor(x => x.SenderEmail));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                                " +
"    </div>\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 132 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Html.LabelFor(x => x.SenderName, Resources.Labels.SenderDisplayName + ":"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 134 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // The display name box is locked with Disabled, carries
                                       // length attributes, and has no required marker.
                                       Write(Html.TextBoxDisableableFor(x => x.SenderName, Model.Disabled, new { maxlength = 50, minlength = 50 }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 135 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         Write(Html.ValidationMessageFor(x => x.SenderName));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                                " +
"    </div>\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 139 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // Checkbox for the list-unsubscribe header option, nested
                                       // under AdvancedOptions like the exclusion-list checkbox.
                                       Write(Html.CheckBoxDisableableFor(x => x.AdvancedOptions.UseListUnsubscribeHeader, Model.Disabled));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                            ");

            
            #line 140 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.LabelFor(x => x.AdvancedOptions.UseListUnsubscribeHeader, Resources.Labels.UseListUnsubscribeHeader));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <span><i");

WriteLiteral(" class=\"fa fa-info-circle\"");

// The info icon's title attribute holds the explanatory resource text, attribute-encoded, so it
// appears as the hover tooltip.
WriteAttribute("title", Tuple.Create(" title=\"", 13609), Tuple.Create("\"", 13667)
            
            #line 141 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create("", 13617), Tuple.Create<System.Object, System.Int32>(Resources.BlockTexts.UseListUnsubscribeHeaderInfo
            
            #line default
            #line hidden
, 13617), false)
);

WriteLiteral("></i></span>\r\n                                        </div>\r\n                                " +
"    </div>\r\n                                </div>\r\n                            </div>\r\n    " +
"                    </div>\r\n                    </div>\r\n                    <div");

// Page 2 starts hidden and carries v-template-unsavedChanges in addition to page. It holds
// sections 4 and 5: the message and the schedule.
WriteLiteral(" class=\"page v-template-unsavedChanges\"");

WriteLiteral(" data-index=\"2\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">4. ");

            
            #line 145 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                Write(Resources.InlineTexts.EditYourMessage);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                    <div");

WriteLiteral(" class=\"value radio-buttons\"");

WriteLiteral(">\r\n                                        <label>");

            
            #line 148 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        // Two radios bind CreateNewTemplate to true or false, so
                                        // exactly one template mode is posted. Both share
                                        // h-useTemplate as their hook.
                                        Write(Html.RadioButtonDisableableFor(x => x.CreateNewTemplate, true, Model.Disabled, new { @class = "h-useTemplate" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 148 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                              Write(Resources.InlineTexts.CreateNewTemplate);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                        <label>");

            
            #line 149 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        Write(Html.RadioButtonDisableableFor(x => x.CreateNewTemplate, false, Model.Disabled, new { @class = "h-useTemplate" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 149 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                              Write(Resources.InlineTexts.SelectExistingTemplate);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                    </div>\r\n                                </" +
"div>\r\n\r\n                                <div");

WriteLiteral(" class=\"field clearfix v-createNewTemplate\"");

// Starting display for the new-template name follows CreateNewTemplate. With true, this block is
// block and the select-template block below is none; with false, the reverse, so exactly one of
// the two starts visible.
WriteAttribute("style", Tuple.Create(" style=\"", 15004), Tuple.Create("\"", 15066)
, Tuple.Create(Tuple.Create("", 15012), Tuple.Create("display:", 15012), true)
            
            #line 153 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 15020), Tuple.Create<System.Object, System.Int32>(Model.CreateNewTemplate ? "block" : "none"
            
            #line default
            #line hidden
, 15021), false)
);

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 154 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                      Write(Html.LabelFor(x => x.NewTemplateName, Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                    <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 156 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // New template name, required while creating and locked when
                                   // Disabled.
                                   Write(Html.TextBoxDisableableFor(x => x.NewTemplateName, Model.Disabled, new { @class = "v-requiredField" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        <div");

WriteLiteral(" class=\"error v-createNewTemplate\"");

WriteLiteral(">");

            
            #line 157 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                        Write(Html.ValidationMessageFor(x => x.NewTemplateName));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                    </div>\r\n                                </" +
"div>\r\n\r\n                                <div");

WriteLiteral(" class=\"field clearfix v-selectTemplate\"");

// Select-template block, the visible counterpart when CreateNewTemplate is false.
WriteAttribute("style", Tuple.Create(" style=\"", 15744), Tuple.Create("\"", 15806)
, Tuple.Create(Tuple.Create("", 15752), Tuple.Create("display:", 15752), true)
            
            #line 160 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 15760), Tuple.Create<System.Object, System.Int32>(Model.CreateNewTemplate ? "none" : "block"
            
            #line default
            #line hidden
, 15761), false)
);

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 161 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                       Write(Html.LabelFor(x => x.TemplateName, Resources.Labels.SelectTemplate));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                    <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 163 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // The visible box is bound to TemplateName and is given
                                   // TemplateId through an html value attribute. The id is posted
                                   // separately by the hidden TemplateId field.
                                   Write(Html.TextBoxDisableableFor(x => x.TemplateName, Model.Disabled, new { @class = "v-templatesAutocomplete v-requiredField", value = Model.TemplateId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        <div");

WriteLiteral(" class=\"error v-selectTemplate\"");

WriteLiteral(">");

            
            #line 164 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                     Write(Html.ValidationMessageFor(x => x.TemplateName));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("                                        ");

            
            #line 165 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // Hidden template id that posts back with the form next to the
                                   // typed template name.
                                   Write(Html.HiddenFor(x => x.TemplateId));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </div>\r\n                                    <" +
"div");

WriteLiteral(" style=\"float: left; padding: 2px 6px;\"");

WriteLiteral(">\r\n                                        <div");

// The edit container and the save/cancel container both start with display: none, so neither
// control shows until something changes their style.
WriteLiteral(" class=\"v-editTemplateContainer\"");

WriteLiteral(" style=\"float: left; display: none;\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"button h-editTemplate\"");

WriteLiteral(">");

            
            #line 168 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                               Write(Resources.Labels.Edit);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                               " +
"         <div");

WriteLiteral(" class=\"v-saveTemplateContainer\"");

WriteLiteral(" style=\"float: left; display: none;\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"link-button h-cancelTemplate\"");

WriteLiteral(">");

            
            #line 172 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                           Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                            <div");

WriteLiteral(" class=\"button h-saveTemplate primary\"");

WriteLiteral(">");

            
            #line 173 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                      Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                            <div");

WriteLiteral(" class=\"editTemplate-note\"");

// The note is fixed literal text, not a resource string, and starts hidden.
WriteLiteral(" style=\"padding: 7px 0px 0px 7px;font-size: 15px;position: absolute; color: #CB4" +
"A3D; display: none;\"");

WriteLiteral(">Save is required.</div>\r\n                                        </div>\r\n            " +
"                        </div>\r\n                                </div>\r\n\r\n            " +
"                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 178 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Html.LabelFor(x => x.Subject, Resources.Labels.Subject));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                    <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 180 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // Subject box with no extra html attributes and no required
                                   // marker. It is still locked when Disabled.
                                   Write(Html.TextBoxDisableableFor(x => x.Subject, Model.Disabled, null));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 181 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         Write(Html.ValidationMessageFor(x => x.Subject));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                    </div>\r\n                                " +
"</div>\r\n                                <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span></div>\r\n                                    <div");

WriteLiteral(" class=\"value email-content-type\"");

WriteLiteral(">\r\n                                        <div");

// Two tabs with data-editor html and text. The html tab is marked selected, and each data-editor
// value matches the content container of the same value below.
WriteLiteral(" class=\"tabs primary h-emailContentTypeSelector\"");

WriteLiteral(">\r\n                                            <ul>\r\n                                     " +
"           <li");

WriteLiteral(" class=\"selected\"");

WriteLiteral(" data-editor=\"html\"");

WriteLiteral(">");

            
            #line 187 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                      Write(Resources.Labels.HTMLContent);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                                                <li");

WriteLiteral(" data-editor=\"text\"");

WriteLiteral(">");

            
            #line 188 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                     Write(Resources.Labels.TextContent);

            
            #line default
            #line hidden
WriteLiteral("</li>\r\n                                            </ul>\r\n                                   " +
"     </div>\r\n                                        <div");

// HTML body container, visible at load. Its text area is required and locked when Disabled.
WriteLiteral(" class=\"content-container v-contentContainer\"");

WriteLiteral(" data-editor=\"html\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 191 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.TextAreaDisableableFor(x => x.HtmlBody, Model.Disabled, new { @class = "v-textAreaContent v-requiredField" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 192 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         // An empty validation message means the helper shows
                                                         // the model-state error text itself. The span gets
                                                         // the v-content-error class, shared with the
                                                         // text-body error.
                                                         Write(Html.ValidationMessageFor(x => x.HtmlBody, "", new { @class = "v-content-error" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                             " +
"           <div");

WriteLiteral(" class=\"content-container v-contentContainer\"");

WriteLiteral(" data-editor=\"text\"");

// The plain-text body container starts hidden, matching the unselected text tab.
WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 195 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.TextAreaDisableableFor(x => x.TextBody, Model.Disabled, new { @class = "v-textAreaContent v-requiredField" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 196 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         Write(Html.ValidationMessageFor(x => x.TextBody, "", new { @class = "v-content-error" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                             " +
"       </div>\r\n                                    <div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n                                </div>\r\n                            </div>\r\n" +
"                        </div>\r\n                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">5. ");

            
            #line 202 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                Write(Resources.InlineTexts.ChoseWhenToSendIt);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

            
            #line 204 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
               // Drop-down built from the InvitationSchedule enum and bound to Schedule. It is
               // locked when Disabled and carries h-schedule-select, the same hook class as the
               // reminder schedule list.
               Write(Html.EnumDropDownListDisableableFor(x => x.Schedule, Model.Disabled, new { @class = "h-schedule-select" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    <div");

WriteLiteral(" class=\"v-specificSchedule\"");

// The date block starts visible only when Schedule equals InvitationSchedule.Specific. Any other
// schedule value gives display: none.
WriteAttribute("style", Tuple.Create(" style=\"", 20454), Tuple.Create("\"", 20538)
, Tuple.Create(Tuple.Create("", 20462), Tuple.Create("display:", 20462), true)
            
            #line 205 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 20470), Tuple.Create<System.Object, System.Int32>(Model.Schedule == InvitationSchedule.Specific ? "block" : "none"
            
            #line default
            #line hidden
, 20471), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 206 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // Date and time box for the specific schedule. It has the
                                   // datetime and v-requiredField classes and is locked when
                                   // Disabled.
                                   Write(Html.TextBoxDisableableFor(x => x.ScheduleDate, Model.Disabled, new { @class = "datetime v-requiredField" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"fa fa-calendar calendarIcon\"");

WriteLiteral("></span>\r\n                                        <span");

WriteLiteral(" class=\"timezone\"");

WriteLiteral(">");

            
            #line 208 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                     // Shows the display name of the time zone stored on
                                                     // the current session context next to the date, so
                                                     // the user sees which zone the entered time belongs
                                                     // to.
                                                     Write(A4Survey.StateManagement.Context.Current.Session.TimeZone.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                    </div>\r\n                            " +
"        <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 210 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                     Write(Html.ValidationMessageFor(x => x.ScheduleDate));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                </div>\r\n                                <div" +
"");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

            
            #line 212 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
               // The disabling flag here is DistributionId.HasValue, not Model.Disabled. Once a
               // distribution id exists, the reminder checkbox is locked even in edit mode; for
               // example, DistributionId 12 locks it, while null leaves it editable.
               Write(Html.CheckBoxDisableableFor(x => x.CreateReminder, Model.DistributionId.HasValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                    ");

            
            #line 213 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
               Write(Html.LabelFor(x => x.CreateReminder, Resources.InlineTexts.CreateReminderInvitation));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </div>\r\n                                <div");

WriteLiteral(" class=\"field clearfix v-reminderSchedule\"");

// The reminder block starts visible only when CreateReminder is true.
WriteAttribute("style", Tuple.Create(" style=\"", 21543), Tuple.Create("\"", 21602)
, Tuple.Create(Tuple.Create("", 21551), Tuple.Create("display:", 21551), true)
            
            #line 214 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 21559), Tuple.Create<System.Object, System.Int32>(Model.CreateReminder ? "block" : "none"
            
            #line default
            #line hidden
, 21560), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

            
            #line 215 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
               // The reminder schedule list also passes DistributionId.HasValue as its disabled
               // flag, and it gives the helper an extra array holding InvitationSchedule.RightNow,
               // which the main schedule list does not receive.
               Write(Html.EnumDropDownListDisableableFor(x => x.ReminderSchedule, new[] { InvitationSchedule.RightNow }, Model.DistributionId.HasValue, new { @class = "h-schedule-select" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    <div");

WriteLiteral(" class=\"v-specificSchedule\"");

// The reminder date block appears only when ReminderSchedule equals Specific, the same rule as for
// the main schedule.
WriteAttribute("style", Tuple.Create(" style=\"", 21880), Tuple.Create("\"", 21972)
, Tuple.Create(Tuple.Create("", 21888), Tuple.Create("display:", 21888), true)
            
            #line 216 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 21896), Tuple.Create<System.Object, System.Int32>(Model.ReminderSchedule == InvitationSchedule.Specific ? "block" : "none"
            
            #line default
            #line hidden
, 21897), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 217 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // Reminder date box, locked under the same
                                   // DistributionId.HasValue rule as the other reminder inputs.
                                   Write(Html.TextBoxDisableableFor(x => x.ReminderScheduleDate, Model.DistributionId.HasValue, new { @class = "datetime v-requiredField" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"fa fa-calendar calendarIcon\"");

WriteLiteral("></span>\r\n                                        <span");

WriteLiteral(" class=\"timezone\"");

WriteLiteral(">");

            
            #line 219 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                     Write(A4Survey.StateManagement.Context.Current.Session.TimeZone.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                    </div>\r\n                            " +
"        <div");

WriteLiteral(" class=\"error v-reminderSchedule\"");

WriteLiteral(">");

            
            #line 221 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                   Write(Html.ValidationMessageFor(x => x.ReminderScheduleDate));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                </div>\r\n                            </di" +
"v>\r\n                        </div>\r\n                    </div>\r\n                    <div" +
"");

// Page 3 starts hidden and holds the preview. Its sender, recipient, subject, date and body
// elements are written empty, and nothing in this view fills them.
WriteLiteral(" class=\"page\"");

WriteLiteral(" data-index=\"3\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">6. ");

            
            #line 226 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                Write(Resources.InlineTexts.PreviewYourMessage);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"email-invitation-preview\"");

WriteLiteral(">\r\n                                    <div>\r\n");

WriteLiteral("                                        ");

            
            #line 229 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   Write(Resources.Labels.From);

            
            #line default
            #line hidden
WriteLiteral(": <span");

WriteLiteral(" class=\"v-previewSender\"");

WriteLiteral("></span>\r\n                                    </div>\r\n                             " +
"       <div>\r\n");

WriteLiteral("                                        ");

            
            #line 231 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   Write(Resources.Labels.To);

            
            #line default
            #line hidden
WriteLiteral(": <span");

WriteLiteral(" class=\"v-previewRecipient\"");

WriteLiteral("></span>\r\n                                    </div>\r\n                             " +
"       <div>\r\n");

WriteLiteral("                                        ");

            
            #line 233 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   Write(Resources.Labels.Subject);

            
            #line default
            #line hidden
WriteLiteral(": <span");

WriteLiteral(" class=\"v-previewSubject\"");

WriteLiteral("></span>\r\n                                    </div>\r\n                             " +
"       <div>\r\n");

WriteLiteral("                                        ");

            
            #line 235 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   Write(Resources.Labels.SendDate);

            
            #line default
            #line hidden
WriteLiteral(": <span");

WriteLiteral(" class=\"v-previewSendDate\"");

WriteLiteral("></span>\r\n                                    </div>\r\n                             " +
"       <div");

WriteLiteral(" class=\"clearfix preview-body v-previewBody\"");

WriteLiteral("></div>\r\n                                </div>\r\n                            </" +
"div>\r\n                        </div>\r\n                    </div>\r\n                    <d" +
"iv");

// Page 4 starts hidden and carries the extra v-optional class. It holds the advanced settings of
// section 7.
WriteLiteral(" class=\"page v-optional\"");

WriteLiteral(" data-index=\"4\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">7. ");

            
            #line 240 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                Write(Resources.Titles.AdvancedSettings);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 242 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Resources.Labels.EmailReplyTo);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                    <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 244 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // Reply-to addresses text area inside AdvancedOptions. It is
                                   // locked when Disabled and has no required marker.
                                   Write(Html.TextAreaDisableableFor(x => x.AdvancedOptions.ReplyToAddresses, Model.Disabled, new { cols = 3 }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </div>\r\n                                </" +
"div>\r\n");

            
            #line 246 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                
            
            #line default
            #line hidden
            
            #line 246 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                 // The hide-addresses option is written only when CanReceiveEmails
                                 // is true. When it is false, no such input exists, so the post
                                 // carries no value for ReplyToHideAddresses.
                                 if (Model.CanReceiveEmails)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 249 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.CheckBoxDisableableFor(x => x.AdvancedOptions.ReplyToHideAddresses, Model.Disabled));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                            ");

            
            #line 250 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.LabelFor(x => x.AdvancedOptions.ReplyToHideAddresses, Resources.Labels.HideAddressesToRecipients));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        </div>\r\n                                   " +
" </div>\r\n");

            
            #line 252 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 253 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Resources.Labels.DeliveryThroughput);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                    <div");

WriteLiteral(" class=\"value radio-buttons\"");

WriteLiteral(">\r\n                                        <label>");

            
            #line 255 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        // Two radios bind SendEmailsByBatch to false (all at once)
                                        // or true (in batches), so exactly one delivery mode is
                                        // posted.
                                        Write(Html.RadioButtonDisableableFor(x => x.AdvancedOptions.SendEmailsByBatch, false, Model.Disabled, new { @class = "h-useBatch" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 255 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                    Write(Resources.InlineTexts.SendAllEmailsAtOnce);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                        <label>");

            
            #line 256 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        Write(Html.RadioButtonDisableableFor(x => x.AdvancedOptions.SendEmailsByBatch, true, Model.Disabled, new { @class = "h-useBatch" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 256 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                   Write(Resources.InlineTexts.SendEmailsInBatches);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                    </div>\r\n                                " +
"</div>\r\n                                <div");

WriteLiteral(" class=\"v-useBatchDiv\"");

// Batch settings start visible only when SendEmailsByBatch is true; with false they start hidden.
WriteAttribute("style", Tuple.Create(" style=\"", 26306), Tuple.Create("\"", 26384)
, Tuple.Create(Tuple.Create("", 26314), Tuple.Create("display:", 26314), true)
            
            #line 258 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 26322), Tuple.Create<System.Object, System.Int32>(Model.AdvancedOptions.SendEmailsByBatch ? "block" : "none"
            
            #line default
            #line hidden
, 26323), false)
);

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 260 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                           Write(Html.LabelFor(x => x.AdvancedOptions.BatchSize, Resources.Labels.BatchSize));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 261 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                               // Batch size box with the numeric and v-batchConfigs
                                               // classes, marked required, and named through
                                               // AdvancedOptions.
                                               Write(Html.TextBoxDisableableFor(x => x.AdvancedOptions.BatchSize, Model.Disabled, new { @class = "v-requiredField numeric v-batchConfigs" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 262 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         Write(Html.ValidationMessageFor(x => x.AdvancedOptions.BatchSize));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                             " +
"       </div>\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 265 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                           Write(Html.LabelFor(x => x.AdvancedOptions.BatchWaitingPeriod, Resources.Labels.BatchWaitingPeriod));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 266 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                               // Waiting-period box with the same classes as batch
                                               // size, bound to AdvancedOptions.BatchWaitingPeriod.
                                               Write(Html.TextBoxDisableableFor(x => x.AdvancedOptions.BatchWaitingPeriod, Model.Disabled, new { @class = "v-requiredField numeric v-batchConfigs" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 267 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                         Write(Html.ValidationMessageFor(x => x.AdvancedOptions.BatchWaitingPeriod));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                        </div>\r\n                             " +
"       </div>\r\n                                </div>\r\n                                <div" +
"");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 271 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Resources.Labels.ConditionalTemplates);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                    <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 273 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                   // Renders the AdvancedOptions object through the editor
                                   // template named ConditionalTemplatesEditor. Field names inside
                                   // that template get the AdvancedOptions prefix, so they bind
                                   // back into the same nested object.
                                   Write(Html.EditorFor(x => x.AdvancedOptions, "ConditionalTemplatesEditor"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </div>\r\n                                " +
"</div>\r\n\r\n                                <div");

// Wrapper for the confirmation options. It reuses the v-recipientTypeContainer class but has no
// data-section, so it is not one of the switchable containers.
WriteLiteral(" class=\"v-recipientTypeContainer clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 279 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // Send-confirmation checkbox, locked when Disabled.
                                       Write(Html.CheckBoxDisableableFor(x => x.SendConfirmation, Model.Disabled));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                            ");

            
            #line 280 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       Write(Html.LabelFor(x => x.SendConfirmation, Resources.Labels.SendConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        </div>\r\n                                   " +
" </div>\r\n\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 284 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Resources.Labels.AdditionalRecipients);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                        <div");

WriteLiteral(" class=\"value radio-buttons\"");

WriteLiteral(">\r\n                                            <label>");

            
            #line 286 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        // Radios for NotificationRecipientType, offering only the
                                        // email-address and list options, with no sample option.
                                        // Their for values, "addresses" and "lists", match the
                                        // data-section of the two containers just below, the same
                                        // way the page 1 radios do.
                                        Write(Html.RadioButtonDisableableFor(x => x.NotificationRecipientType, EmailInvitationRecipientType.EmailAddress, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Addresses", @for = "addresses" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 286 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                                                              Write(Resources.InlineTexts.EmailAddresses);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                            <label>");

            
            #line 287 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                        Write(Html.RadioButtonDisableableFor(x => x.NotificationRecipientType, EmailInvitationRecipientType.RecipientLists, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Lists", @for = "lists" }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 287 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                                                                     Write(Resources.InlineTexts.CopyDistributionList);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                                        </div>\r\n                           " +
"         </div>\r\n\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">&nbsp;</div>\r\n                                        <div");

WriteLiteral(" class=\"value clearfix\"");

WriteLiteral(">\r\n                                            <div");

WriteLiteral(" class=\"v-recipientTypeContainer\"");

WriteLiteral(" data-section=\"addresses\"");

// The notification address block starts visible only when NotificationRecipientType is
// EmailAddress.
WriteAttribute("style", Tuple.Create(" style=\"", 30139), Tuple.Create("\"", 30251)
, Tuple.Create(Tuple.Create("", 30147), Tuple.Create("display:", 30147), true)
            
            #line 289 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 30155), Tuple.Create<System.Object, System.Int32>(Model.NotificationRecipientType == EmailInvitationRecipientType.EmailAddress ? "block" : "none"
            
            #line default
            #line hidden
, 30156), false)
);

WriteLiteral(">\r\n                                                <div");

WriteLiteral(" class=\"value clearfix\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                    ");

            
            #line 291 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                               // Notification address area. Unlike the main
                                               // recipient area, it lacks v-requiredField, so
                                               // additional recipients stay optional.
                                               Write(Html.TextAreaDisableableFor(x => x.NotificationEmailAddresses, Model.Disabled, new { @class = "address-list", cols = 5 }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                    <div><span");

WriteLiteral(" class=\"v-emails-notification-count\"");

WriteLiteral(">");

            
            #line 292 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                       // Initial count of notification addresses from
                                                                                                       // NotificationEmailAddressesList. Count() throws
                                                                                                       // ArgumentNullException if the list is null.
                                                                                                       Write(Model.NotificationEmailAddressesList.Count());

            
            #line default
            #line hidden
WriteLiteral("</span> ");

            
            #line 292 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                             Write(Resources.Labels.EmailAddresses);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                                    <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 293 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                 Write(Html.ValidationMessageFor(x => x.NotificationEmailAddresses));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                                </div>\r\n                       " +
"                     </div>\r\n                                            <div");

WriteLiteral(" class=\"v-recipientTypeContainer\"");

WriteLiteral(" data-section=\"lists\"");

// The notification list block starts visible only when NotificationRecipientType is
// RecipientLists.
WriteAttribute("style", Tuple.Create(" style=\"", 31051), Tuple.Create("\"", 31168)
, Tuple.Create(Tuple.Create("", 31059), Tuple.Create("display:", 31059), true)
            
            #line 295 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 31067), Tuple.Create<System.Object, System.Int32>(Model.NotificationRecipientType == EmailInvitationRecipientType.RecipientLists ? "block" : "none"
            
            #line default
            #line hidden
, 31068), false)
);

WriteLiteral(">\r\n                                                <div");

WriteLiteral(" class=\"value clearfix\"");

WriteLiteral(">\r\n                                                    <div");

WriteLiteral(" class=\"recipient-list\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                        ");

            
            #line 297 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   // Offers the same AvailableRecipientLists as page 1,
                                                   // but binds the checked ids to
                                                   // NotificationRecipientList, so the two selections
                                                   // are posted independently.
                                                   Write(Html.CheckBoxListFor(x => x.NotificationRecipientList, Model.AvailableRecipientLists, "Id", "Label", null, false));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                    </div>\r\n                      " +
"                              <div>\r\n                                                " +
"        <div");

WriteLiteral(" class=\"button h-createRecipientList\"");

WriteLiteral(">");

            
            #line 299 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                            Write(Resources.Labels.NewList);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                                    </div>\r\n                  " +
"                                  <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 301 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                 Write(Html.ValidationMessageFor(x => x.NotificationRecipientList));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                                </div>\r\n                     " +
"                       </div>\r\n                                        </div>\r\n          " +
"                          </div>\r\n                                </div>\r\n\r\n                                <div");

// Access-expiration section: a drop-down followed by one value box whose label and calendar icon
// change with the chosen option.
WriteLiteral(" class=\"v-useAccessExpirationContainer clearfix\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 307 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                   Write(Resources.Labels.AccessExpirationDate);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                        <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            
            #line 309 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // Enum drop-down for AdvancedOptions.AccessExpiration,
                                       // locked when Disabled.
                                       Write(Html.EnumDropDownListDisableableFor(x => x.AdvancedOptions.AccessExpiration, Model.Disabled, new { @class = "h-accessExpiration-select" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                        </div>\r\n                                   " +
" </div>\r\n                                    <div");

WriteLiteral(" class=\"v-useAccessExpiration\"");

// The value block starts visible only when AccessExpirationValue is non-empty. For example, null
// or an empty string gives display: none, even if an expiration option is selected.
WriteAttribute("style", Tuple.Create(" style=\"", 32849), Tuple.Create("\"", 32954)
, Tuple.Create(Tuple.Create("", 32857), Tuple.Create("display:", 32857), true)
            
            #line 311 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 32865), Tuple.Create<System.Object, System.Int32>(!string.IsNullOrEmpty(Model.AdvancedOptions.AccessExpirationValue) ? "block" : "none"
            
            #line default
            #line hidden
, 32866), false)
);

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"field clearfix\"");

WriteLiteral(">\r\n");

            
            #line 313 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                            
                                            
            #line default
            #line hidden
            
            #line 313 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                       // Computes the absolute-date test once, because three later
                                       // attributes depend on it: the date label display, that
                                       // label's readonly attribute and the calendar icon display.
                                       bool absoluteAccessExpiration = Model.AdvancedOptions.AccessExpiration == DistributionSetRespondentAccessExpirationOption.AbsoluteDate;

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            <div");

WriteLiteral(" class=\"label h-accessExpirationLabel expirationDateLabel\"");

WriteLiteral(" data-section=\"absolutedate\"");

// The date label shows only for the AbsoluteDate option.
WriteAttribute("style", Tuple.Create(" style=\"", 33432), Tuple.Create("\"", 33485)
, Tuple.Create(Tuple.Create("", 33440), Tuple.Create("display:", 33440), true)
            
            #line 314 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 33448), Tuple.Create<System.Object, System.Int32>(absoluteAccessExpiration ? "block" : "none"
            
            #line default
            #line hidden
, 33449), false)
);

// Conditional attribute: true writes readonly="readonly" and false leaves the attribute out
// entirely.
WriteAttribute("readonly", Tuple.Create(" readonly=\"", 33486), Tuple.Create("\"", 33512)

            
            #line 314 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create("", 33497), Tuple.Create<System.Object, System.Int32>(absoluteAccessExpiration
            
            #line default
            #line hidden
, 33497), false)
);

WriteLiteral(">");

            
            #line 314 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                   Write(Html.LabelFor(x => x.AdvancedOptions.AccessExpirationValue, Resources.Labels.Date));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                            <div");

WriteLiteral(" class=\"label h-accessExpirationLabel expirationDaysLabel\"");

WriteLiteral(" data-section=\"numberofdays\"");

// The days label shows only for the NumberOfDays option. Any option that is neither AbsoluteDate
// nor NumberOfDays leaves both labels hidden.
WriteAttribute("style", Tuple.Create(" style=\"", 33740), Tuple.Create("\"", 33881)
, Tuple.Create(Tuple.Create("", 33748), Tuple.Create("display:", 33748), true)
            
            #line 315 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 33756), Tuple.Create<System.Object, System.Int32>(Model.AdvancedOptions.AccessExpiration == DistributionSetRespondentAccessExpirationOption.NumberOfDays ? "block" : "none"
            
            #line default
            #line hidden
, 33757), false)
);

WriteLiteral(">");

            
            #line 315 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                                                                                                                                                                                             Write(Html.LabelFor(x => x.AdvancedOptions.AccessExpirationValue, Resources.Labels.NbOfDaysAfterDistributionSent));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                                            <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");

            
            #line 317 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                           // One box holds AccessExpirationValue for both modes,
                                           // so it carries a date or a number of days depending on
                                           // the option chosen.
                                           Write(Html.TextBoxDisableableFor(x => x.AdvancedOptions.AccessExpirationValue, Model.Disabled, new { @class = "h-accessExpirationValue" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                <span");

WriteLiteral(" class=\"fa fa-calendar calendarIcon v-expirationCalendarIcon\"");

// The calendar icon uses inline-block, not block, when the absolute-date option is set, so it sits
// on the same line as the box.
WriteAttribute("style", Tuple.Create(" style=\"", 34362), Tuple.Create("\"", 34422)
, Tuple.Create(Tuple.Create("", 34370), Tuple.Create("display:", 34370), true)
            
            #line 318 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
, Tuple.Create(Tuple.Create(" ", 34378), Tuple.Create<System.Object, System.Int32>(absoluteAccessExpiration ? "inline-block" : "none"
            
            #line default
            #line hidden
, 34379), false)
);

WriteLiteral("></span>\r\n                                                <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(" style=\"margin-left: 200px;\"");

WriteLiteral(">");

            
            #line 319 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                       Write(Html.ValidationMessageFor(x => x.AdvancedOptions.AccessExpirationValue));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                            </div>\r\n                        " +
"                </div>\r\n                                    </div>\r\n                         " +
"       </div>\r\n                            </div>\r\n                        </div>\r\n        " +
"            </div>\r\n                <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"required-field-label\"");

WriteLiteral("><span");

WriteLiteral(" class=\"required-field-indicator\"");

WriteLiteral(">*</span> ");

            
            #line 326 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
                                                                                        // Footer legend explaining the asterisk. It sits
                                                                                        // outside all pages, so it is present whichever page
                                                                                        // is showing.
                                                                                        Write(Resources.Labels.RequiredFields);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n");

WriteLiteral("                ");

            
            #line 328 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden DistributionId. Its presence on post is what separates editing an existing
           // distribution from creating a new one, the same value that drives the heading and the
           // reminder locks.
           Write(Html.HiddenFor(x => x.DistributionId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 329 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden survey name, so the heading can be rebuilt when the form is redisplayed after
           // a post.
           Write(Html.HiddenFor(x => x.SurveyName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 330 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden respondent filter count; no visible input in the form carries this value.
           Write(Html.HiddenFor(x => x.RespondentFilterCount));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 331 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden copy of the filter summary. It is attribute-encoded here, while the same value
           // appears as raw markup in the sample section.
           Write(Html.HiddenFor(x => x.RespondentFilterSummary));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 332 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden Disabled flag, so the posted model keeps the same read-only state it was
           // rendered with.
           Write(Html.HiddenFor(x => x.Disabled));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 333 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden notification id; no visible input in the form carries it.
           Write(Html.HiddenFor(x => x.EmailNotificationId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 334 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden input named RequiredFieldMessage that holds the localized required-field text
           // and carries class v-requiredFieldMessage. It does not correspond to any model
           // property used in this view.
           Write(Html.Hidden("RequiredFieldMessage", Resources.ErrorMessages.RequiredField, new { @class = "v-requiredFieldMessage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 335 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
           // Hidden RespondentFilterDefinition with no explicit value, so its value comes from
           // model state or view data under that name, and is empty if neither holds one.
           Write(Html.Hidden("RespondentFilterDefinition"));

            
            #line default
            #line hidden
// Closes the wizard, content and root containers. The end of the using block then writes the
// closing form tag.
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

            
            #line 339 "..\..\Areas\Survey\Views\Distribute\EmailDistributionWizard.cshtml"
}
            
            #line default
            #line hidden

}
    }
}
#pragma warning restore 1591
