/*
 * Renders the SMS distribution wizard for one survey as a single HTML form bound to an
 * SMSDistributionModel. Execute first registers a scripts section and a styles section for the
 * layout. It then writes the form body: a toolbar, a four-step breadcrumb, four page blocks of
 * fields, a footer and a set of hidden fields. Nearly every control reads Model.Disabled, which
 * switches the wizard between editing and read-only viewing. Several blocks pick their starting
 * visibility from model values such as RecipientType, Schedule, SendByBatch and AccessExpiration.
 * Only the first page starts visible, and the one submit button posts every page's fields
 * together.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Evsano;
    using TelvoTia;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.StateManagement;
    
    #line 2 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    
    #line default
    #line hidden
    using Evsano.API.Survey;
    using Evsano.Resources;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    using A4Survey.Areas.Survey.Distribute.Models;
    
    #line default
    #line hidden
    using Evsano.API.Enums;
    using Evsano.API;
    
    #line 3 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    
    #line default
    #line hidden
    using Context = A4Survey.StateManagement.Context;
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
    
    
    
    #line default
    #line hidden
    /// <summary>
    /// The page is strongly typed to SMSDistributionModel, so Model and every x =&gt; x.Property
    /// lambda below refer to that type. Standard helpers such as HiddenFor, LabelFor and
    /// ValidationMessageFor take the field name from the lambda: x =&gt; x.SurveyId yields the name
    /// SurveyId. That naming is what lets the posted form bind back onto the same model shape, so
    /// renaming a model property changes the posted field names too.
    /// </summary>
    public class _Page_Areas_Survey_Views_Distribute_SMSDistributionWizard_cshtml : System.Web.Mvc.WebViewPage<SMSDistributionModel>
    {
        public _Page_Areas_Survey_Views_Distribute_SMSDistributionWizard_cshtml()
        {
        }
        
        /// <summary>
        /// Inside this class the simple name Context resolves to the page's inherited HTTP context
        /// property, not to the A4Survey.StateManagement.Context alias declared in the usings,
        /// because lookup in the type's own members wins over using aliases. The getter therefore
        /// reads the current request's application object and casts it. If that object is of
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
        // WriteLiteral emits its text unencoded. Write, used below for model values and resource
        // strings, HTML-encodes plain strings but passes helper results such as MvcHtmlString
        // through unchanged. That split is why helper output renders as markup while a resource
        // label containing "<" would show as text.
        WriteLiteral("\r\n");
        // DefineSection only stores this delegate. Its content is written later, when the layout
        // calls RenderSection for "scripts", so the script tags land wherever the layout places
        // that call, not at this point in the body. Defining the same section name twice on one
        // page throws.
        DefineSection("scripts", new System.Web.WebPages.SectionWriter(delegate() {
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 22 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
// Scripts.Render writes script tags for the distribute bundle. With bundling optimizations on,
// that is one tag for the combined bundle URL; with them off, it is one tag per file in the
// bundle.
Write(Scripts.Render("~/bundles/survey/distribute"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
        ));
        WriteLiteral("\r\n");
        // The styles section follows the same deferred pattern: the delegate is stored now and run
        // when the layout renders the "styles" section.
        DefineSection("styles", new System.Web.WebPages.SectionWriter(delegate() {
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 25 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
// Styles.Render writes link tags for the CSS bundle, combined or per file depending on the
// optimization setting, the same way as the script bundle above.
Write(Styles.Render("~/Content/Style/Survey/Distribute/css"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
        ));
        WriteLiteral("\r\n");
        
        #line 27 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
 // BeginForm with no arguments writes a POST form whose action is the URL of the current request.
 // The using block writes the closing form tag when it is disposed at the end of Execute. Every
 // control below, including the hidden fields in the footer and the fields on pages that start
 // hidden, therefore sits inside this one form and posts together.
 using (Html.BeginForm()) 
{
    
            
            #line default
            #line hidden
            
            #line 29 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
// MultimediaUrlLink has no visible control on any page. This hidden input is the only way its
// value survives a post back to the server.
Write(Html.HiddenFor(x => x.MultimediaUrlLink));

            
            #line default
            #line hidden
            
            #line 30 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
// SurveyId is carried back on post in this hidden input. The same value is used as the route id
// for the Cancel/Close link in the toolbar.
Write(Html.HiddenFor(x => x.SurveyId));

            WriteLiteral("    <div");
            WriteLiteral(" class=\"sms-wizard v-smsWizard\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" id=\"main-header\"");
            WriteLiteral(">\r\n");
            WriteLiteral("            ");
            
            #line 33 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
       // Html.Partial renders _MainHeader inline with the current view data, so the partial sees
       // the same SMSDistributionModel as this page.
       Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n            <div");
            WriteLiteral(" class=\"toolbar\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
            
            #line 35 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // The link text depends on Disabled: Close when the wizard is read-only, Cancel when it
           // is editable. Both cases target the Index action of the Distribute controller with the
           // survey id as a route value. For example, SurveyId 42 with Disabled false renders a
           // Cancel link whose route carries id 42, and the anonymous @class object sets the
           // anchor's class to link-button.
           Write(Html.ActionLink(Model.Disabled ? Resources.Labels.Close : Resources.Labels.Cancel, "Index", "Distribute", new { id = Model.SurveyId }, new { @class = "link-button" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                <div");
            // Previous and Next are plain divs, not buttons or links, so clicking them neither
            // submits the form nor navigates. Previous starts with the hidden class, and Next is
            // marked important so it stands out as the main action.
            WriteLiteral(" class=\"button h-prev-button hidden\"");
            WriteLiteral(">");
            
            #line 36 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                        Write(Resources.Labels.PreviousStep);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                <div");
            WriteLiteral(" class=\"button important h-next-button button-next\"");
            WriteLiteral(">");
            
            #line 37 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                           Write(Resources.Labels.NextStep);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            
            #line 38 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                
            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                 // The submit input is written only when Disabled is false. With Disabled true the
                 // page contains no submit input at all, so the read-only view offers no button
                 // that posts the form. When it is written, the input also starts with the hidden
                 // class.
                 if (!Model.Disabled) {

            
            #line default
            #line hidden
            WriteLiteral("                    <input");
            WriteLiteral(" type=\"submit\"");
            WriteLiteral(" id=\"submit1\"");
            WriteLiteral(" class=\"button primary v-submit-button hidden button-send\"");
            // WriteAttribute builds value="..." from the localized Send label. The false flag on
            // the value part marks it as a value to be HTML-encoded rather than a literal.
            WriteAttribute("value", Tuple.Create(" value=\"", 1129), Tuple.Create("\"", 1159)
            
            #line 39 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 1137), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Send
            
            #line default
            #line hidden
            , 1137), false)
            );

            WriteLiteral(" />\r\n");
            
            #line 40 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                }

            
            #line default
            #line hidden
            WriteLiteral("            </div>\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"main-content\"");
            WriteLiteral(">\r\n            <h1>");
            
            #line 44 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // The heading prefix is chosen in two steps. A disabled model always gets the view
           // text. An editable model gets the edit text when DistributionId is greater than 0 and
           // the new text otherwise. For example, Disabled false with DistributionId 0 shows the
           // new-distribution text, while Disabled false with DistributionId 17 shows the edit
           // text. Because DistributionId is round-tripped in a hidden field at the end, a
           // redisplay after a failed post keeps the same heading.
           Write(!Model.Disabled ? (Model.DistributionId > 0 ? Resources.InlineTexts.EditSMSDistributionFor : Resources.InlineTexts.NewSMSDistributionFor) : Resources.InlineTexts.ViewSMSDistributionFor);

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 44 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                        // SurveyName is HTML-encoded by Write, and a literal
                                                                                                                                                                        // period follows it. The value also posts back
                                                                                                                                                                        // through a hidden field in the footer, so the
                                                                                                                                                                        // heading survives a redisplay.
                                                                                                                                                                        Write(Model.SurveyName);

            
            #line default
            #line hidden
            WriteLiteral(".</h1>\r\n            <ul");
            WriteLiteral(" class=\"breadcrumb\"");
            WriteLiteral(">\r\n                <li");
            WriteLiteral(" class=\"current\"");
            // The four breadcrumb items carry data-index 1 to 4, matching the data-index values of
            // the four page divs below. Only item 1 is rendered with class current, just as page 1
            // is the only page rendered without display:none.
            WriteLiteral(" data-index=\"1\"");
            WriteLiteral("><span>1. ");
            
            #line 46 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                    Write(Resources.Labels.To);

            
            #line default
            #line hidden
            WriteLiteral(" / ");
            
            #line 46 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                             Write(Resources.Labels.From);

            
            #line default
            #line hidden
            WriteLiteral("</span></li>\r\n                <li");
            WriteLiteral(" data-index=\"2\"");
            WriteLiteral("><span>2. ");
            
            #line 47 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                   Write(Resources.Labels.Message);

            
            #line default
            #line hidden
            WriteLiteral(" / ");
            
            #line 47 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                               Write(Resources.Labels.Schedule);

            
            #line default
            #line hidden
            WriteLiteral("</span></li>\r\n                <li");
            WriteLiteral(" data-index=\"3\"");
            WriteLiteral("><span>3. ");
            
            #line 48 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                   Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
            WriteLiteral("</span></li>\r\n                <li");
            WriteLiteral(" data-index=\"4\"");
            WriteLiteral("><span>4. ");
            
            #line 49 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                   Write(Resources.Labels.Advanced);

            
            #line default
            #line hidden
            WriteLiteral("</span></li>\r\n            </ul>\r\n            <div");
            WriteLiteral(" class=\"wizard\"");
            WriteLiteral(">\r\n\r\n                <div");
            WriteLiteral(" class=\"body\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            
            #line 53 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
               // The validation summary is written inside the wizard body but outside all four
               // page divs. It is therefore visible whichever page is showing, unlike the
               // per-field error blocks, which sit inside their pages.
               Write(Html.ValidationSummaryForXSS(true, string.Empty));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                    <div");
            WriteLiteral(" class=\"page\"");
            // Page 1 has no inline style, so it is the page visible on first render. It holds the
            // numbered sections 1 to 3: the invitation name, recipients and sender. Section
            // numbers keep counting across pages, up to 7 on page 4.
            WriteLiteral(" data-index=\"1\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"clearfix\"");
            WriteLiteral(">\r\n                            <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                                <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">1. ");
            
            #line 57 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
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
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span>");
            
            #line 59 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                           // Name is marked required with the asterisk span.
                                                                           // Its label text includes the trailing colon,
                                                                           // whereas the Description label below writes its
                                                                           // colon as a literal after the label element.
                                                                           Write(Html.LabelFor(x => x.Name, Resources.Labels.Name + ":"));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                            ");
            
            #line 61 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                       // Model.Disabled is passed to the helper alongside the
                                       // attributes. maxlength 50 limits typing in the browser
                                       // only; the textbox carries the v-requiredField marker
                                       // class that the other required inputs share.
                                       Write(Html.TextBoxDisableableFor(x => x.Name, Model.Disabled, new { @class = "v-requiredField input-name", maxlength = 50, size = 50 }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 62 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                       // ValidationMessageFor writes the ModelState error
                                                                       // for Name after a failed post and an empty message
                                                                       // element otherwise, inside the error div.
                                                                       Write(Html.ValidationMessageFor(x => x.Name));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n\r\n                                    <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">");
            
            #line 66 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                               Write(Html.LabelFor(x => x.Description, Resources.Labels.Description));

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">");
            
            #line 67 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                  // Description has no required indicator, and it
                                                                                                                                                                  // shares the browser-side 50-character maxlength
                                                                                                                                                                  // with Name.
                                                                                                                                                                  Write(Html.TextBoxDisableableFor(x => x.Description, Model.Disabled, new { maxlength = 50, @class = "input-description" }));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                            <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                                <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">2. ");
            
            #line 71 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                              Write(Resources.Labels.To);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                <div");
            WriteLiteral(" class=\"content clearfix v-recipientTypeContainer\"");
            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">&nbsp;</div>\r\n                                        <div");
            WriteLiteral(" class=\"value radio-buttons\"");
            WriteLiteral(">\r\n                                            <label>");
            
            #line 74 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                               // The two recipient radios bind RecipientType to
                                               // SMSInvitationRecipientType.Numbers and
                                               // SMSInvitationRecipientType.RespondentFilter. Each
                                               // one passes an explicit id and a data_section value
                                               // that names the block it pairs with: "numbers" and
                                               // "sample". These are the same values as the
                                               // data-section attributes on the two blocks that
                                               // follow.
                                               Write(Html.RadioButtonDisableableFor(x => x.RecipientType, SMSInvitationRecipientType.Numbers, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Addresses", data_section = "numbers" } ));

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 74 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                                       Write(Resources.Labels.Numbers);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                                            <label>");
            
            #line 75 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                               Write(Html.RadioButtonDisableableFor(x => x.RecipientType, SMSInvitationRecipientType.RespondentFilter, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_RespondentSample", data_section = "sample" }));

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 75 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                                      Write(Resources.Labels.UseSample);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"v-recipientTypeContainer\"");
            WriteLiteral(" data-section=\"numbers\"");
            // Only the block for the current RecipientType is visible at render. Numbers gives
            // style="display: block" on this block and "display: none" on the sample block, and
            // RespondentFilter gives the reverse. A RecipientType equal to neither value hides
            // both blocks.
            WriteAttribute("style", Tuple.Create(" style=\"", 4781), Tuple.Create("\"", 4877)
            
            #line 77 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 4789), Tuple.Create("display:", 4789), true)
            
            #line default
            #line hidden
            
            #line 77 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                             , Tuple.Create(Tuple.Create(" ", 4797), Tuple.Create<System.Object, System.Int32>((Model.RecipientType == SMSInvitationRecipientType.Numbers ? "block" : "none")
            
            #line default
            #line hidden
            , 4798), false)
            );

            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                            <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral("><span");
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span></div>\r\n                                            <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                                ");
            
            #line 79 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // The phone-number textarea is five rows tall and
                                           // carries the required marker class. Its value binds to
                                           // the Numbers property on post.
                                           Write(Html.TextAreaDisableableFor(x => x.Numbers, Model.Disabled, new { @class = "address-list v-requiredField input-phone", rows = 5 }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                                <div><span");
            WriteLiteral(" class=\"v-numbers-count\"");
            WriteLiteral(">");
            
            #line 80 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                  // The count is evaluated on the server at render
                                                                  // time from NumbersList. For example, a model
                                                                  // holding three numbers writes 3 before the Numbers
                                                                  // label. The figure reflects the model as it was
                                                                  // rendered, not any later typing in the textarea.
                                                                  Write(Model.NumbersList.Count());

            
            #line default
            #line hidden
            WriteLiteral("</span> ");
            
            #line 80 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                              Write(Resources.Labels.Numbers);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                                <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 81 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                           Write(Html.ValidationMessageFor(x => x.Numbers));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"field clearfix v-recipientTypeContainer\"");
            WriteLiteral(" data-section=\"sample\"");
            // The sample block uses the same rule with the opposite value. It is displayed only
            // when RecipientType is RespondentFilter.
            WriteAttribute("style", Tuple.Create(" style=\"", 5836), Tuple.Create("\"", 5941)
            
            #line 84 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 5844), Tuple.Create("display:", 5844), true)
            
            #line default
            #line hidden
            
            #line 84 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                             , Tuple.Create(Tuple.Create(" ", 5852), Tuple.Create<System.Object, System.Int32>((Model.RecipientType == SMSInvitationRecipientType.RespondentFilter ? "block" : "none")
            
            #line default
            #line hidden
            , 5853), false)
            );

            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral("><span");
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span></div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n                                            <div>\r\n                                                <div");
            // The class attribute is assembled from "button", "h-useSample" and a third part that
            // is "disabled" when Model.Disabled is true and an empty string otherwise.
            WriteAttribute("class", Tuple.Create(" class=\"", 6223), Tuple.Create("\"", 6285)
            
            #line 88 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           , Tuple.Create(Tuple.Create("", 6231), Tuple.Create("button", 6231), true)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create(" ", 6237), Tuple.Create("h-useSample", 6238), true)
            , Tuple.Create(Tuple.Create(" ", 6249), Tuple.Create<System.Object, System.Int32>(Model.Disabled ? "disabled" : ""
            
            #line default
            #line hidden
            , 6250), false)
            );

            WriteLiteral(">");
            
            #line 88 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                      Write(Resources.Labels.RespondentFilter);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            WriteLiteral("                                                ");
            
            #line 89 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // RespondentFilter uses the plain TextBoxFor helper
                                           // rather than one of the Disableable helpers, so
                                           // Model.Disabled is not passed to it. It carries the
                                           // required marker class along with phantom-element.
                                           Write(Html.TextBoxFor(x => x.RespondentFilter, new { @class = "v-requiredField phantom-element"}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            </div>\r\n                                            <div");
            WriteLiteral(" class=\"field sample-details v-sampleDetails\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                                ");
            
            #line 91 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // Html.Raw writes RespondentFilterSummary without HTML
                                           // encoding, so any markup in the summary renders as
                                           // elements. The same value is also written into a
                                           // hidden field in the footer, where HiddenFor encodes
                                           // it into the value attribute, so it is posted back and
                                           // can be shown again on redisplay.
                                           Write(Html.Raw(Model.RespondentFilterSummary));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            </div>\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 93 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                       Write(Html.ValidationMessageFor(x => x.RespondentFilter));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"v-useExclusionListContainer field clearfix\"");
            // Unlike the recipient blocks, the exclusion-list container has a fixed display: block
            // that does not depend on any model value.
            WriteLiteral(" style=\"display: block\"");
            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">&nbsp;</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                            ");
            
            #line 98 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                       // UseExclusionList is the only checkbox on page 1.
                                       // Model.Disabled is passed to its helper like the other
                                       // inputs.
                                       Write(Html.CheckBoxDisableableFor(x => x.UseExclusionList, Model.Disabled));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                                            ");
            
            #line 99 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                       Write(Html.LabelFor(x => x.UseExclusionList, Resources.Labels.UseExclusionList));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                            <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                                <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">3. ");
            
            #line 103 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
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
            
            #line 105 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                       // The sender label is attached to
                                                                                                                                                                       // SenderOutgoingConfigIds with the colon inside the
                                                                                                                                                                       // label text. The field is marked required.
                                                                                                                                                                       Write(Html.LabelFor(x => x.SenderOutgoingConfigIds, Resources.Labels.OutgoingSMSConfiguration + ":"));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n                                            <input");
            // The visible sender input is named SenderOutgoingConfigIds2, not
            // SenderOutgoingConfigIds, and the server writes no value into it. The value that
            // binds to the model property on post is the hidden SenderOutgoingConfigIds field
            // written a few lines below.
            WriteLiteral(" id=\"SenderOutgoingConfigIds2\"");
            WriteLiteral(" name=\"SenderOutgoingConfigIds2\"");
            WriteLiteral(" class=\"v-requiredField v-senderOutgoingConfigIdsAutocomplete\"");
            WriteLiteral(" type=\"text\"");
            WriteLiteral(" ");
            
            #line 107 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                               // Text is written into the tag here only when
                                                                                                                                                                                               // Disabled is true; an editable model writes an
                                                                                                                                                                                               // empty string, leaving the tag unchanged.
                                                                                                                                                                                               Write(Model.Disabled ? "disabled=\"disabled\"" : "");

            
            #line default
            #line hidden
            WriteLiteral(" />\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 108 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                       // Errors recorded for SenderOutgoingConfigIds appear
                                                                       // here, next to the visible input, even though the
                                                                       // value itself posts through the hidden field.
                                                                       Write(Html.ValidationMessageFor(x => x.SenderOutgoingConfigIds));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            WriteLiteral("                                            ");
            
            #line 109 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                       // This hidden field carries the sender configuration ids
                                       // that actually bind on post. On redisplay it keeps the
                                       // previously posted value.
                                       Write(Html.HiddenFor(x => x.SenderOutgoingConfigIds));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div");
            WriteLiteral(" class=\"page\"");
            WriteLiteral(" data-index=\"2\"");
            // Page 2 starts with display:none. It holds section 4, the message text and an
            // optional image, and section 5, the schedule.
            WriteLiteral(" style=\"display: none;\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                            <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">4. ");
            
            #line 115 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                              Write(Resources.InlineTexts.EditYourMessage);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                            <div");
            WriteLiteral(" class=\"content\"");
            WriteLiteral(">\r\n                                <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral("><span");
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span></div>\r\n                                    <div");
            WriteLiteral(" class=\"value email-content-type\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                        ");
            
            #line 119 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   // The message textarea carries the required marker class. It
                                   // sits inside the value div classed email-content-type.
                                   Write(Html.TextAreaDisableableFor(x => x.Message, Model.Disabled, new { @class = "v-requiredField" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                        <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 120 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                   Write(Html.ValidationMessageFor(x => x.Message));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                    </div>\r\n                                </div>\r\n                                <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">");
            
            #line 123 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Resources.Labels.Image);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                    <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                        ");
            
            #line 125 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   // MessageImageURL is an optional plain text box classed
                                   // imageSelector and h-imageUrl; no required indicator is shown
                                   // for it.
                                   Write(Html.TextBoxDisableableFor(x => x.MessageImageURL, Model.Disabled, new { @class = "imageSelector h-imageUrl" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                        <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                            <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">5. ");
            
            #line 130 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                              Write(Resources.InlineTexts.ChoseWhenToSendIt);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                            <div");
            WriteLiteral(" class=\"content\"");
            WriteLiteral(">\r\n                                <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                    ");
            
            #line 132 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                               // The schedule drop-down is built from the InvitationSchedule enum
                               // through EnumDropDownListDisableableFor, with Model.Disabled
                               // passed along.
                               Write(Html.EnumDropDownListDisableableFor(x => x.Schedule, Model.Disabled, new { @class = "h-schedule-select" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                    <div");
            WriteLiteral(" class=\"v-specificSchedule\"");
            // The date picker block is displayed only when Schedule equals
            // InvitationSchedule.Specific. Every other schedule value renders it with display:
            // none.
            WriteAttribute("style", Tuple.Create(" style=\"", 10683), Tuple.Create("\"", 10767)
            
            #line 133 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 10691), Tuple.Create("display:", 10691), true)
            
            #line default
            #line hidden
            
            #line 133 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                      , Tuple.Create(Tuple.Create(" ", 10699), Tuple.Create<System.Object, System.Int32>((Model.Schedule == InvitationSchedule.Specific ? "block" : "none")
            
            #line default
            #line hidden
            , 10700), false)
            );

            WriteLiteral(">\r\n");
            WriteLiteral("                                        ");
            
            #line 134 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   // ScheduleDate keeps the required marker class even when its
                                   // block starts hidden, because the class is written regardless
                                   // of the Schedule value.
                                   Write(Html.TextBoxDisableableFor(x => x.ScheduleDate, Model.Disabled, new { @class = "datetime v-requiredField" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                        <span");
            WriteLiteral(" class=\"fa fa-calendar calendarIcon\"");
            WriteLiteral("></span>\r\n                                        <span");
            WriteLiteral(" class=\"timezone\"");
            WriteLiteral(">");
            
            #line 136 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                // The full namespace is needed because a bare
                                                // Context here would resolve to the page's HTTP
                                                // context property, not to the state-management
                                                // type. The chain reads the session's time zone
                                                // display name and HTML-encodes it. If Current,
                                                // Session or TimeZone is null, rendering stops with
                                                // a NullReferenceException.
                                                Write(A4Survey.StateManagement.Context.Current.Session.TimeZone.DisplayName);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 138 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                       // The ScheduleDate error is written outside the
                                                                       // v-specificSchedule block, so it shows even when
                                                                       // that block is hidden.
                                                                       Write(Html.ValidationMessageFor(x => x.ScheduleDate));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div");
            WriteLiteral(" class=\"page\"");
            WriteLiteral(" data-index=\"3\"");
            // Page 3 starts hidden and holds section 6, the preview.
            WriteLiteral(" style=\"display: none;\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                            <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">6. ");
            
            #line 144 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                              Write(Resources.InlineTexts.PreviewYourMessage);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                            <div");
            WriteLiteral(" class=\"content\"");
            WriteLiteral(">\r\n                                <div");
            WriteLiteral(" class=\"email-invitation-preview\"");
            WriteLiteral(">\r\n                                    <div>\r\n");
            WriteLiteral("                                        ");
            
            #line 147 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   Write(Resources.Labels.From);

            
            #line default
            #line hidden
            WriteLiteral(": <span");
            WriteLiteral(" class=\"v-previewSender\"");
            // The sender, recipient, message and send-date spans, and the preview body div, are
            // all rendered empty. The server writes no preview content into them; only the
            // localized captions before each span come from this view.
            WriteLiteral("></span>\r\n                                    </div>\r\n                                    <div>\r\n");
            WriteLiteral("                                        ");
            
            #line 150 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   Write(Resources.Labels.To);

            
            #line default
            #line hidden
            WriteLiteral(": <span");
            WriteLiteral(" class=\"v-previewRecipient\"");
            WriteLiteral("></span>\r\n                                    </div>\r\n                                    <div>\r\n");
            WriteLiteral("                                        ");
            
            #line 153 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   Write(Resources.Labels.Message);

            
            #line default
            #line hidden
            WriteLiteral(": <span");
            WriteLiteral(" class=\"v-previewMessage\"");
            WriteLiteral("></span>\r\n                                    </div>\r\n                                    <div>\r\n");
            WriteLiteral("                                        ");
            
            #line 156 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                   Write(Resources.Labels.SendDate);

            
            #line default
            #line hidden
            WriteLiteral(": <span");
            WriteLiteral(" class=\"v-previewSendDate\"");
            WriteLiteral("></span>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"clearfix preview-body v-previewBody\"");
            WriteLiteral("></div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div");
            WriteLiteral(" class=\"page v-optional\"");
            WriteLiteral(" data-index=\"4\"");
            // Page 4 starts hidden and is the only page classed v-optional. It matches breadcrumb
            // item 4, Advanced, and holds section 7.
            WriteLiteral(" style=\"display: none;\"");
            WriteLiteral(">\r\n                        <div");
            WriteLiteral(" class=\"section\"");
            WriteLiteral(">\r\n                            <div");
            WriteLiteral(" class=\"title\"");
            WriteLiteral(">7. ");
            
            #line 161 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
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
            
            #line 163 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Resources.Labels.DeliveryThroughput);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                    <div");
            WriteLiteral(" class=\"value radio-buttons\"");
            WriteLiteral(">\r\n                                        <label>");
            
            #line 165 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // Both radios bind SendByBatch, one to false and one to
                                           // true, giving the choice between sending everything at
                                           // once and sending in batches.
                                           Write(Html.RadioButtonDisableableFor(x => x.SendByBatch, false, Model.Disabled, new { @class = "h-useBatch"} ));

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 165 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                 Write(Resources.InlineTexts.SendAllSMSAtOnce);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                                        <label>");
            
            #line 166 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Html.RadioButtonDisableableFor(x => x.SendByBatch, true, Model.Disabled, new { @class = "h-useBatch"} ));

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 166 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                Write(Resources.InlineTexts.SendSMSInBatches);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                                    </div>\r\n                                </div>\r\n                                <div");
            WriteLiteral(" class=\"v-useBatchDiv\"");
            // The batch settings block is displayed only when SendByBatch is true. With false,
            // BatchSize and BatchWaitingPeriod start hidden, though they remain in the form and
            // still post.
            WriteAttribute("style", Tuple.Create(" style=\"", 13851), Tuple.Create("\"", 13907)
            
            #line 169 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 13859), Tuple.Create("display:", 13859), true)
            
            #line default
            #line hidden
            
            #line 169 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                        , Tuple.Create(Tuple.Create(" ", 13867), Tuple.Create<System.Object, System.Int32>((Model.SendByBatch ? "block" : "none")
            
            #line default
            #line hidden
            , 13868), false)
            );

            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral("><span");
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span> ");
            
            #line 171 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                             Write(Html.LabelFor(x => x.BatchSize, Resources.Labels.BatchSize));

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">");
            
            #line 172 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                          // BatchSize and BatchWaitingPeriod both carry the
                                                          // required, numeric and v-batchConfigs classes.
                                                          // Their required asterisks are shown whether or not
                                                          // batching is selected.
                                                          Write(Html.TextBoxDisableableFor(x => x.BatchSize, Model.Disabled, new { @class = "v-requiredField numeric v-batchConfigs" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 173 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                       Write(Html.ValidationMessageFor(x => x.BatchSize));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral("><span");
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span> ");
            
            #line 176 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                    Write(Html.LabelFor(x => x.BatchWaitingPeriod, Resources.Labels.BatchWaitingPeriod));

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">");
            
            #line 177 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                          Write(Html.TextBoxDisableableFor(x => x.BatchWaitingPeriod, Model.Disabled, new { @class = "v-requiredField numeric v-batchConfigs" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 178 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                       Write(Html.ValidationMessageFor(x => x.BatchWaitingPeriod));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n\r\n\r\n                                <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">");
            
            #line 183 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Html.LabelFor(x => x.SendConfirmation, Resources.Labels.SendConfirmation));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                    <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">");
            
            #line 184 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // SendConfirmation uses the standard CheckBoxFor with
                                           // attributes built by GetHtmlAttributesForDisableable
                                           // from Model.Disabled. The standard helper also writes
                                           // a hidden input of the same name with value false, so
                                           // an unchecked box still posts false instead of
                                           // nothing.
                                           Write(Html.CheckBoxFor(x => x.SendConfirmation, Html.GetHtmlAttributesForDisableable(Model.Disabled)));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                </div>\r\n\r\n                                <div");
            WriteLiteral(" class=\"field clearfix v-recipientTypeContainer\"");
            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">");
            
            #line 187 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Resources.Labels.AdditionalRecipients);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                    <div");
            WriteLiteral(" class=\"value clearfix\"");
            WriteLiteral(">\r\n                                        <label>");
            
            #line 189 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // The notification radios bind
                                           // NotificationRecipientType to values of the
                                           // EmailInvitationRecipientType enum, not the SMS
                                           // recipient enum used on page 1. They reuse the
                                           // h-recipientType class with data_section values
                                           // "addresses" and "lists". Their container also reuses
                                           // the v-recipientTypeContainer class.
                                           Write(Html.RadioButtonDisableableFor(x => x.NotificationRecipientType, EmailInvitationRecipientType.Addresses, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Addresses", data_section = "addresses" } ));

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 189 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                                                               Write(Resources.InlineTexts.EmailAddresses);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                                        <label>");
            
            #line 190 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Html.RadioButtonDisableableFor(x => x.NotificationRecipientType, EmailInvitationRecipientType.RecipientLists, Model.Disabled, new { @class = "h-recipientType", id = "RecipientType_Lists", data_section = "lists" }));

            
            #line default
            #line hidden
            WriteLiteral(" ");
            
            #line 190 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                                                      Write(Resources.InlineTexts.CopyDistributionList);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"v-recipientTypeContainer\"");
            WriteLiteral(" data-section=\"addresses\"");
            // The addresses block is shown only when NotificationRecipientType is Addresses, and
            // the lists block only when it is RecipientLists. A value equal to neither hides both,
            // mirroring the pair on page 1.
            WriteAttribute("style", Tuple.Create(" style=\"", 16675), Tuple.Create("\"", 16787)
            
            #line 192 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 16683), Tuple.Create("display:", 16683), true)
            
            #line default
            #line hidden
            
            #line 192 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                             , Tuple.Create(Tuple.Create(" ", 16691), Tuple.Create<System.Object, System.Int32>((Model.NotificationRecipientType == EmailInvitationRecipientType.Addresses ? "block" : "none")
            
            #line default
            #line hidden
            , 16692), false)
            );

            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"value clearfix\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                            ");
            
            #line 194 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                       // NotificationEmailAddresses has no required marker class,
                                       // so the notification addresses are optional, unlike the
                                       // SMS numbers textarea.
                                       Write(Html.TextAreaDisableableFor(x => x.NotificationEmailAddresses, Model.Disabled, new { @class = "address-list", rows = 5 }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            <div><span");
            WriteLiteral(" class=\"v-emails-notification-count\"");
            WriteLiteral(">");
            
            #line 195 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                               // As with the SMS numbers, this count is taken from
                                                                               // NotificationEmailAddressesList when the page is
                                                                               // rendered. For example, two saved addresses write 2
                                                                               // before the label.
                                                                               Write(Model.NotificationEmailAddressesList.Count());

            
            #line default
            #line hidden
            WriteLiteral("</span> ");
            
            #line 195 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                           Write(Resources.Labels.EmailAddresses);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 196 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                           Write(Html.ValidationMessageFor(x => x.NotificationEmailAddresses));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"v-recipientTypeContainer\"");
            WriteLiteral(" data-section=\"lists\"");
            WriteAttribute("style", Tuple.Create(" style=\"", 17531), Tuple.Create("\"", 17648)
            
            #line 198 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 17539), Tuple.Create("display:", 17539), true)
            
            #line default
            #line hidden
            
            #line 198 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                             , Tuple.Create(Tuple.Create(" ", 17547), Tuple.Create<System.Object, System.Int32>((Model.NotificationRecipientType == EmailInvitationRecipientType.RecipientLists ? "block" : "none")
            
            #line default
            #line hidden
            , 17548), false)
            );

            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"value clearfix\"");
            WriteLiteral(">\r\n                                            <div");
            WriteLiteral(" class=\"recipient-list\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                                ");
            
            #line 201 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           // NotificationRecipientList is rendered as a checkbox
                                           // list over AvailableRecipientLists, with "Id" and
                                           // "Label" passed as the item property names.
                                           Write(Html.CheckBoxListFor(x => x.NotificationRecipientList, Model.AvailableRecipientLists, "Id", "Label"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            </div>\r\n                                            <div><div");
            WriteLiteral(" class=\"button h-createRecipientList\"");
            WriteLiteral(">");
            
            #line 203 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                     // The new-list control is a plain div classed
                                                                                     // h-createRecipientList, so clicking it does not
                                                                                     // submit the form.
                                                                                     Write(Resources.Labels.NewList);

            
            #line default
            #line hidden
            WriteLiteral("</div></div>\r\n                                            <div");
            WriteLiteral(" class=\"error\"");
            WriteLiteral(">");
            
            #line 204 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                           Write(Html.ValidationMessageFor(x => x.NotificationRecipientList));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n                                <div");
            WriteLiteral(" class=\"v-useAccessExpirationContainer clearfix\"");
            WriteLiteral(">\r\n                                    <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"label\"");
            WriteLiteral(">");
            
            #line 208 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                               Write(Resources.Labels.AccessExpirationDate);

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                        <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                            ");
            
            #line 210 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                       // AccessExpiration is chosen from an enum drop-down. The
                                       // detail block below is shown on a different condition:
                                       // whether AccessExpirationValue has a value.
                                       Write(Html.EnumDropDownListDisableableFor(x => x.AccessExpiration, Model.Disabled, new { @class = "h-accessExpiration-select" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                        </div>\r\n                                    </div>\r\n                                    <div");
            WriteLiteral(" class=\"v-useAccessExpiration\"");
            // The outer expiration block's visibility depends only on AccessExpirationValue, not
            // on the selected option. A null or empty value hides it even when AccessExpiration is
            // NumberOfDays or AbsoluteDate, and any non-empty value shows it.
            WriteAttribute("style", Tuple.Create(" style=\"", 19043), Tuple.Create("\"", 19132)
            
            #line 213 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 19051), Tuple.Create("display:", 19051), true)
            
            #line default
            #line hidden
            
            #line 213 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                 , Tuple.Create(Tuple.Create(" ", 19059), Tuple.Create<System.Object, System.Int32>((!string.IsNullOrEmpty(Model.AccessExpirationValue) ? "block" : "none")
            
            #line default
            #line hidden
            , 19060), false)
            );

            WriteLiteral(">\r\n                                        <div");
            WriteLiteral(" class=\"field clearfix\"");
            WriteLiteral(">\r\n");
            
            #line 215 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                        
                                    // isAbsoluteDate is computed once and reused three times: for
                                    // the date label's display, its readonly attribute and the
                                    // calendar icon's display. The days label makes its own
                                    // comparison against NumberOfDays. An option equal to neither
                                    // value therefore hides both labels, while the text box stays
                                    // visible.
                                    bool isAbsoluteDate = Model.AccessExpiration == DistributionSetRespondentAccessExpirationOption.AbsoluteDate;
                                    
            
            #line default
            #line hidden
            WriteLiteral("\r\n                                            <div");
            WriteLiteral(" class=\"label h-accessExpirationLabel expirationDateLabel\"");
            WriteLiteral(" data-section=\"absolutedate\"");
            WriteAttribute("style", Tuple.Create(" style=\"", 19594), Tuple.Create("\"", 19647)
            
            #line 217 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 19602), Tuple.Create("display:", 19602), true)
            
            #line default
            #line hidden
            
            #line 217 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                             , Tuple.Create(Tuple.Create(" ", 19610), Tuple.Create<System.Object, System.Int32>((isAbsoluteDate ? "block" : "none")
            
            #line default
            #line hidden
            , 19611), false)
            );

            // The readonly attribute uses a boolean value. True renders readonly="readonly", and
            // false omits the attribute entirely. It sits on the label div, not on the text box.
            WriteAttribute("readonly", Tuple.Create(" readonly=\"", 19648), Tuple.Create("\"", 19674)
            
            #line 217 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                               , Tuple.Create(Tuple.Create("", 19659), Tuple.Create<System.Object, System.Int32>(isAbsoluteDate
            
            #line default
            #line hidden
            , 19659), false)
            );

            WriteLiteral(">");
            
            #line 217 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                                                                                  Write(Html.LabelFor(x => x.AccessExpirationValue, Resources.Labels.Date));

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                            <div");
            WriteLiteral(" class=\"label h-accessExpirationLabel expirationDaysLabel\"");
            WriteLiteral(" data-section=\"numberofdays\"");
            WriteAttribute("style", Tuple.Create(" style=\"", 19886), Tuple.Create("\"", 20011)
            
            #line 218 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 19894), Tuple.Create("display:", 19894), true)
            
            #line default
            #line hidden
            
            #line 218 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                             , Tuple.Create(Tuple.Create(" ", 19902), Tuple.Create<System.Object, System.Int32>((Model.AccessExpiration == DistributionSetRespondentAccessExpirationOption.NumberOfDays ? "block" : "none")
            
            #line default
            #line hidden
            , 19903), false)
            );

            WriteLiteral(">");
            
            #line 218 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                                     // Both labels point at the same
                                                                                                                                                     // AccessExpirationValue text box, with date text for
                                                                                                                                                     // the absolute-date option and days text for the
                                                                                                                                                     // number-of-days option. The same input therefore
                                                                                                                                                     // takes either a date or a day count, depending on
                                                                                                                                                     // the option.
                                                                                                                                                     Write(Html.LabelFor(x => x.AccessExpirationValue, Resources.Labels.NbOfDaysAfterDistributionSent));

            
            #line default
            #line hidden
            WriteLiteral(":</div>\r\n                                            <div");
            WriteLiteral(" class=\"value\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                                                ");
            
            #line 220 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                           Write(Html.TextBoxDisableableFor(x => x.AccessExpirationValue, Model.Disabled, new { @class = "h-accessExpirationValue" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                                <span");
            WriteLiteral(" class=\"fa fa-calendar calendarIcon v-expirationCalendarIcon\"");
            // The calendar icon uses inline-block rather than block, so it stays on the line
            // beside the text box. It is shown only for the absolute-date option.
            WriteAttribute("style", Tuple.Create(" style=\"", 20460), Tuple.Create("\"", 20520)
            
            #line 221 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
              , Tuple.Create(Tuple.Create("", 20468), Tuple.Create("display:", 20468), true)
            
            #line default
            #line hidden
            
            #line 221 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                      , Tuple.Create(Tuple.Create(" ", 20476), Tuple.Create<System.Object, System.Int32>((isAbsoluteDate ? "inline-block" : "none")
            
            #line default
            #line hidden
            , 20477), false)
            );

            WriteLiteral("></span>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div");
            WriteLiteral(" class=\"footer\"");
            WriteLiteral(">\r\n                    <div");
            WriteLiteral(" class=\"required-field-label\"");
            WriteLiteral("><span");
            WriteLiteral(" class=\"required-field-indicator\"");
            WriteLiteral(">*</span> ");
            
            #line 230 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
                                                                                                                                  // The footer legend explains the asterisk used on
                                                                                                                                  // the required fields. It sits outside all four
                                                                                                                                  // pages, so it shows on every page.
                                                                                                                                  Write(Resources.Labels.RequiredFields);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n                </div>\r\n");
            WriteLiteral("                ");
            
            #line 232 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // DistributionId is round-tripped in this hidden field. A post therefore keeps the
           // distinction the heading draws between new (0 or below) and existing (greater than 0)
           // distributions.
           Write(Html.HiddenFor(x => x.DistributionId));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 233 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           Write(Html.HiddenFor(x => x.SurveyName));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 234 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // RespondentFilterCount has no visible control. This hidden field is what carries its
           // value back on post.
           Write(Html.HiddenFor(x => x.RespondentFilterCount));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 235 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           Write(Html.HiddenFor(x => x.RespondentFilterSummary));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 236 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // Disabled is posted back through this hidden field, so a redisplay after a post keeps
           // the same read-only or editable mode.
           Write(Html.HiddenFor(x => x.Disabled));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 237 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // EmailNotificationId has no visible control and is carried only by this hidden field.
           Write(Html.HiddenFor(x => x.EmailNotificationId));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 238 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // The localized required-field message is placed in a form input named
           // RequiredFieldMessage. Because it is inside the form, it is also posted along with the
           // model fields.
           Write(Html.Hidden("RequiredFieldMessage", Resources.ErrorMessages.RequiredField, new { @class = "v-requiredFieldMessage" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 239 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // NotAvailable carries its localized label in a hidden input in the same way and
           // likewise posts with the form.
           Write(Html.Hidden("NotAvailable", Resources.Labels.NotAvailable));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("                ");
            
            #line 240 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
           // With no value argument, Html.Hidden takes the RespondentFilterDefinition value from
           // ModelState or ViewData when one exists. Otherwise it writes an empty hidden input.
           Write(Html.Hidden("RespondentFilterDefinition"));

            
            #line default
            #line hidden
            // These literals close the wizard, main-content and outer wizard divs. The form's
            // closing tag follows when the BeginForm using block is disposed.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
            
            #line 244 "..\..\Areas\Survey\Views\Distribute\SMSDistribution\SMSDistributionWizard.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
