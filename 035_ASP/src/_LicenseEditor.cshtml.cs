/*
 * Renders the admin license editor fragment for a LicenseEditorModel: hidden identity fields, an
 * optional package picker, customer details for client licenses, an expiration date, grouped usage
 * limits and a list of feature switches. Execute is the single entry point and writes the markup
 * strictly top to bottom, reading Model directly. Flags on the model (Package, IsClientLicense, Id
 * with IsCopy, EnableAutoTranslate, EnableTorriraIntelligence, EnableTextHighlighter,
 * EnableHeatMap) decide which blocks appear. Every limit row posts a "<Counter>.MaxValue" text
 * box, a hidden "<Counter>.Type" and an Unlimited checkbox, and IsReadOnly is passed into each
 * input so one view serves both viewing and editing. No form element or submit control is written
 * here, so the surrounding page must supply them.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Resources;
using A4Survey.Helpers;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

#nullable restore

#line hidden

namespace ASP
{
/// <summary>
/// The view class for the editor. Deriving from WebViewPage&lt;LicenseEditorModel&gt; makes Model
/// strongly typed, so every Model.X read and every x =&gt; x.Y lambda below is checked against
/// LicenseEditorModel at build time. The instance stores no state of its own; everything rendered
/// comes from Model, the Html helper and the localized resource classes at the moment Execute runs.
/// </summary>
public class _Page_Areas_Admin_Views_Shared__LicenseEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.Models.LicenseEditorModel>
{
        /// <summary>
        /// Does nothing; ASP.NET MVC creates the page and assigns its context, model and helpers
        /// before Execute is called, so nothing here may depend on Model.
        /// </summary>
        public _Page_Areas_Admin_Views_Shared__LicenseEditor_cshtml()
        {
        }
        /// <summary>
        /// Exposes the running HttpApplication typed as global_asax for code in the view. Execute
        /// never reads it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast rather than an as-cast, so a Context.ApplicationInstance of any
                // other type throws InvalidCastException instead of yielding null.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole fragment to the page output. The order of the Write and WriteLiteral
        /// calls is the order of the HTML, so moving a call moves markup and can unbalance tags.
        /// WriteLiteral emits text unchanged, while Write HTML-encodes plain strings such as
        /// resource text and model values; helper results implement IHtmlString and are written
        /// without a second encoding. Model must be non-null, since Model.Package is read before
        /// any check.
        /// </summary>
        public override void Execute()
        {
// Leading line break kept from the view's layout; it has no effect on binding.
WriteLiteral("\r\n");

// Id travels back with the post as a hidden input. Further down, Id equal to 0 is one of the two
// conditions that show the DeactivateExisting option, so a posted Id is needed for the editor to
// render that option consistently.
Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n");

// IsCopy is posted back too; when true it shows the DeactivateExisting option even when Id is
// non-zero, so a copied license is offered the same choice as one with Id 0.
Write(Html.HiddenFor(x => x.IsCopy));

WriteLiteral("\r\n");

// Package is carried as a hidden input in addition to the select below. The select is written
// without a name attribute, so under HTML form rules it never submits a value of its own; this
// hidden field is the only package value in the post.
Write(Html.HiddenFor(x => x.Package));

WriteLiteral("\r\n");

// IsClientLicense cannot be edited in this fragment but decides whether the company name and
// request token boxes render, so it is kept as a hidden input to reach the post together with
// those boxes.
Write(Html.HiddenFor(x => x.IsClientLicense));

WriteLiteral("\r\n\r\n");

 // The package block renders only when Package has text: null or "" skips the select and the
 // clear-all control entirely, while any non-empty value, even one that matches no option, shows
 // them.
 if (!string.IsNullOrEmpty(Model.Package))
{

// The section/title/field layout opened here is reused by every row in this view: a title cell
// holding a localized caption and a colon, an inline field cell holding the input, and a cell with
// the right class for the secondary control.
WriteLiteral("    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 8 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                         // Captions come from the Labels, Types, Titles and
                                                                         // InlineTexts resource classes; Write encodes them,
                                                                         // so a translation containing markup characters
                                                                         // shows as text rather than changing the page.
                                                                         Write(Labels.LicensePackage);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n            <select");

WriteLiteral(" class=\"v-licensePackage\"");

WriteLiteral(">\r\n                <option");

// Option values are fixed lowercase keys compared against Model.Package below; the visible text
// comes from resources, so changing a translation never changes which option is matched or what
// the key is.
WriteLiteral(" value=\"starter\"");

WriteLiteral(" ");

            
            #nullable restore
#line 10 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                  // The selected attribute is written only when
                                                                  // Package equals this key exactly. String == is
                                                                  // ordinal and case-sensitive, so a Package of
                                                                  // "Starter" or "starter " marks nothing; if no key
                                                                  // matches, no option is selected and browsers show
                                                                  // the first one, starter, even though the hidden
                                                                  // Package field still holds the original text.
                                                                  Write(Model.Package == "starter" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
#nullable disable

WriteLiteral(">");

            
            #nullable restore
#line 10 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                                                                                   // Localized caption for the starter key, written
                                                                                                                                                   // between the option tags after the conditional
                                                                                                                                                   // attribute.
                                                                                                                                                   Write(Labels.Starter);

#line default
#line hidden
#nullable disable

WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"basic\"");

WriteLiteral(" ");

            
            #nullable restore
#line 11 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                 // Same test as for starter. Because Package can
                                                                 // equal at most one of the six distinct keys, at
                                                                 // most one option in the list ever receives the
                                                                 // selected attribute.
                                                                 Write(Model.Package == "basic" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
#nullable disable

WriteLiteral(">");

            
            #nullable restore
#line 11 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                                                                                  Write(Labels.Basic);

#line default
#line hidden
#nullable disable

WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"professional\"");

WriteLiteral(" ");

            
            #nullable restore
#line 12 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                        // For Package "professional", this test writes the
                                                                        // attribute and the starter, basic, premium,
                                                                        // unlimited and trial tests each write an empty
                                                                        // string.
                                                                        Write(Model.Package == "professional" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
#nullable disable

WriteLiteral(">");

            
            #nullable restore
#line 12 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                                                                                          Write(Labels.Professional);

#line default
#line hidden
#nullable disable

WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"premium\"");

WriteLiteral(" ");

            
            #nullable restore
#line 13 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                       // Premium key; an empty string from the conditional
                                                                       // leaves only the single space before the closing
                                                                       // bracket, which HTML ignores.
                                                                       Write(Model.Package == "premium" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
#nullable disable

WriteLiteral(">");

            
            #nullable restore
#line 13 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                                                                                       Write(Labels.Premium);

#line default
#line hidden
#nullable disable

WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"unlimited\"");

WriteLiteral(" ");

            
            #nullable restore
#line 14 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                         // The unlimited key here is a package name and is
                                                                         // unrelated to the per-counter Unlimited checkboxes
                                                                         // further down.
                                                                         Write(Model.Package == "unlimited" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
#nullable disable

WriteLiteral(">");

            
            #nullable restore
#line 14 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                                                                                         Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"trial\"");

WriteLiteral(" ");

            
            #nullable restore
#line 15 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                  // Trial is the last key compared; adding a package
                                                                  // means adding both an option value here and
                                                                  // whatever handles that value elsewhere, since the
                                                                  // list is fixed in markup rather than built from
                                                                  // data.
                                                                  Write(Model.Package == "trial" ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
#nullable disable

WriteLiteral(">");

            
            #nullable restore
#line 15 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                                                                                Write(Labels.Trial);

#line default
#line hidden
#nullable disable

// Closes the select and its field cell before opening the right-hand cell, keeping the three-cell
// row shape used throughout.
WriteLiteral("</option>\r\n            </select>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n            <span");

// The clear-all control is a span, not a button, so clicking it never submits the form; this view
// attaches no behavior to it beyond the v-clearAll class and the localized ClearAll text.
WriteLiteral(" class=\"link-button v-clearAll\"");

WriteLiteral(">");

            
            #nullable restore
#line 18 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                               Write(Labels.ClearAll);

#line default
#line hidden
#nullable disable

// The closing tags for the package section are inside the if block, so the div pairs stay balanced
// whether or not the block renders.
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #nullable restore
#line 21 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
 }

#line default
#line hidden
#nullable disable

// Separator written after the optional package block in every case.
WriteLiteral("\r\n");

            
            #nullable restore
#line 29 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
 // Company name and request token appear only for client licenses; when IsClientLicense is false
 // neither input is rendered, so the post carries no CustomerName or Token values.
 if (Model.IsClientLicense)
{

#line default
#line hidden
#nullable disable

            
            #nullable restore
#line 31 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
    // CustomerName is captioned CompanyName; the read-only flag goes through
    // Html.GetHtmlAttributes, so these boxes follow the same IsReadOnly setting as the rest of the
    // editor.
    Write(Html.SectionTextBoxFor(x => x.CustomerName, Labels.CompanyName, Html.GetHtmlAttributes(Model.IsReadOnly)));

#line default
#line hidden
#nullable disable

            
            #nullable restore
#line 32 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
    // Token is captioned RequestToken and receives the same read-only attributes as the company
    // name box.
    Write(Html.SectionTextBoxFor(x => x.Token, Labels.RequestToken, Html.GetHtmlAttributes(Model.IsReadOnly)));

#line default
#line hidden
#nullable disable

            
            #nullable restore
#line 33 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
    
}

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

            
            #nullable restore
#line 35 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
// ExpirationDate renders for every license; unlike the two boxes above it passes "h-datepicker" to
// GetHtmlAttributes along with the read-only flag.
Write(Html.SectionTextBoxFor(x => x.ExpirationDate, Labels.ExpirationDate, Html.GetHtmlAttributes("h-datepicker", Model.IsReadOnly)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n\r\n");

            
            #nullable restore
#line 37 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
 // Offers DeactivateExisting for a new license or a copy. With Id 0 and IsCopy false it shows;
 // with Id 42 and IsCopy true it shows; with Id 42 and IsCopy false it is skipped, so editing a
 // saved license never posts this field.
 if (Model.Id == 0 || Model.IsCopy)
{

#line default
#line hidden
#nullable disable

            
            #nullable restore
#line 39 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
    // Unlike the counter checkboxes, SectionCheckBoxFor is not given IsReadOnly here, so this
    // option receives no read-only setting from this view.
    Write(Html.SectionCheckBoxFor(x => x.DeactivateExisting, InlineTexts.DeactivateExistingLicenses));

#line default
#line hidden
#nullable disable

            
            #nullable restore
#line 40 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
    
}

#line default
#line hidden
#nullable disable

// The counter fieldsets start here; the first groups limits that apply across all surveys.
WriteLiteral("\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 42 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Types.LicenseCounterCategoryTypeAllSurveys);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 44 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    // Caption for the total-surveys limit; the model
                                                                    // property it edits is MaxSurveys, not a name
                                                                    // matching the caption.
                                                                    Write(Types.LicenseCounterTypeTotalSurveys);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 46 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // An explicit name, "MaxSurveys.MaxValue", lets the box show MaxValueDisplay while posting
       // under the MaxValue path the model binder expects. If ModelState already holds a value for
       // that name, MVC shows it instead of MaxValueDisplay. The (object) cast gives the two
       // anonymous-type branches a common type, which the conditional operator needs. A disabled
       // input is left out of form submission, so in read-only mode no limit is posted. MaxSurveys
       // must be non-null because MaxValueDisplay is read directly.
       Write(Html.TextBox("MaxSurveys.MaxValue", Model.MaxSurveys.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 48 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // The hidden Type shares the MaxSurveys prefix with the text box and checkbox, so the
       // posted values for this row arrive as one nested object carrying its counter type.
       Write(Html.HiddenFor(x => x.MaxSurveys.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 50 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // The Unlimited checkbox receives IsReadOnly and the v-unlimited class; every counter row
       // passes the same class, so only the name prefix tells the rows apart.
       Write(Html.CheckBoxDisableableFor(x => x.MaxSurveys.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

// Points at MaxSurveys_Unlimited, the id MVC derives from the expression MaxSurveys.Unlimited by
// replacing the dot with an underscore; clicking the caption toggles the box only while the helper
// keeps that id.
WriteLiteral(" for=\"MaxSurveys_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 51 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                      Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

// Closes the total-surveys row and opens the active-surveys row inside the same fieldset.
WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 54 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    // Caption for the active-surveys limit, edited
                                                                    // through MaxActiveSurveys.
                                                                    Write(Types.LicenseCounterTypeActiveSurveys);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 56 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Same pattern as the total-surveys box, bound under MaxActiveSurveys; MaxActiveSurveys
       // must be non-null for MaxValueDisplay to be read.
       Write(Html.TextBox("MaxActiveSurveys.MaxValue", Model.MaxActiveSurveys.MaxValueDisplay, Model.IsReadOnly ? (object)new {disabled = "disabled", @class = "v-counter"} : new { @class = "v-counter"}));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 58 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type keeps the active-surveys counter distinct from the others even though all
       // rows share the v-counter and v-unlimited classes.
       Write(Html.HiddenFor(x => x.MaxActiveSurveys.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 60 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for active surveys; disabled together with the text box when IsReadOnly is
       // true.
       Write(Html.CheckBoxDisableableFor(x => x.MaxActiveSurveys.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"MaxActiveSurveys_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 61 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                            Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 64 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    // Caption for the completed-surveys limit, the last
                                                                    // row in the all-surveys group.
                                                                    Write(Types.LicenseCounterTypeCompletedSurveys);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 66 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Only the prefix changes from row to row. When adding a counter, the text box name, the
       // HiddenFor and CheckBoxDisableableFor expressions and the label's for value must all name
       // the same property, or the posted values and the caption target no longer line up.
       Write(Html.TextBox("CompletedSurveys.MaxValue", Model.CompletedSurveys.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 68 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for CompletedSurveys, written between the text box and the Unlimited checkbox
       // like every other counter row.
       Write(Html.HiddenFor(x => x.CompletedSurveys.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 70 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for completed surveys, with the caption pointing at
       // CompletedSurveys_Unlimited.
       Write(Html.CheckBoxDisableableFor(x => x.CompletedSurveys.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"CompletedSurveys_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 71 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                               Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

// Ends the all-surveys fieldset and opens the online-surveys group in the same literal.
WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n</fieldset>\r\n\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 76 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Types.LicenseCounterCategoryTypeOnlineSurveys);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 78 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    // Caption for concurrent respondents, edited through
                                                                    // ConcurrentRespondents.
                                                                    Write(Types.LicenseCounterTypeConcurrentRespondents);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 80 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for ConcurrentRespondents; the model's MaxValueDisplay decides how the current
       // limit is shown, and the post returns whatever is typed under
       // ConcurrentRespondents.MaxValue.
       Write(Html.TextBox("ConcurrentRespondents.MaxValue", Model.ConcurrentRespondents.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 82 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for the concurrent-respondents counter.
       Write(Html.HiddenFor(x => x.ConcurrentRespondents.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 84 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for concurrent respondents, read-only in step with the text box.
       Write(Html.CheckBoxDisableableFor(x => x.ConcurrentRespondents.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"ConcurrentRespondents_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 85 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                     Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

// Blank lines inside the literal only affect source formatting of the output.
WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 89 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    // Caption for the responses limit, the second row of
                                                                    // the online group.
                                                                    Write(Types.LicenseCounterTypeResponses);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 91 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for Responses; as in every counter row, a read-only render disables it and keeps
       // its value out of the post.
       Write(Html.TextBox("Responses.MaxValue", Model.Responses.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 93 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for the Responses counter.
       Write(Html.HiddenFor(x => x.Responses.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 95 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for Responses.
       Write(Html.CheckBoxDisableableFor(x => x.Responses.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"Responses_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 96 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                     Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n</fieldset>\r\n\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 102 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Offline group, holding a single counter row.
       Write(Types.LicenseCounterCategoryTypeOfflineSurveys);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 104 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    // Caption for offline mobile responses, edited
                                                                    // through MobileOfflineResponses.
                                                                    Write(Types.LicenseCounterTypeMobileOfflineResponses);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 106 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for MobileOfflineResponses; MobileOfflineResponses must be non-null because its
       // MaxValueDisplay is read directly.
       Write(Html.TextBox("MobileOfflineResponses.MaxValue", Model.MobileOfflineResponses.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 108 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for MobileOfflineResponses, under the same prefix as the text box.
       Write(Html.HiddenFor(x => x.MobileOfflineResponses.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 110 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for MobileOfflineResponses, bound through the expression so its posted
       // name is MobileOfflineResponses.Unlimited.
       Write(Html.CheckBoxDisableableFor(x => x.MobileOfflineResponses.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"InAppResponses_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 111 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                           Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n</fieldset>\r\n\r\n\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 118 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Distributions group; its single row is captioned as email invitations but edits the
       // MonthlyEmails property.
       Write(Types.LicenseCounterCategoryTypeDistributions);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 120 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.LicenseCounterTypeEmailInvitations);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 122 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for MonthlyEmails; the posted name must stay MonthlyEmails.MaxValue to bind,
       // whatever the caption says.
       Write(Html.TextBox("MonthlyEmails.MaxValue", Model.MonthlyEmails.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 124 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for MonthlyEmails.
       Write(Html.HiddenFor(x => x.MonthlyEmails.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 126 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for MonthlyEmails, captioned through the MonthlyEmails_Unlimited id.
       Write(Html.CheckBoxDisableableFor(x => x.MonthlyEmails.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"MonthlyEmails_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 127 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                          Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n</fieldset>\r\n\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 133 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Users group with one row for the active-user limit.
       Write(Types.LicenseCounterCategoryTypeUsers);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 135 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.LicenseCounterTypeUsers);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 137 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for MaxActiveUsers; MaxActiveUsers must be non-null for the render to succeed.
       Write(Html.TextBox("MaxActiveUsers.MaxValue", Model.MaxActiveUsers.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 139 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for MaxActiveUsers.
       Write(Html.HiddenFor(x => x.MaxActiveUsers.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 141 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for MaxActiveUsers.
       Write(Html.CheckBoxDisableableFor(x => x.MaxActiveUsers.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"MaxActiveUsers_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 142 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                             Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n</fieldset>\r\n\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 147 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // File storage group; its row edits LibrarySpace under a file storage space caption.
       Write(Types.LicenseCounterCategoryTypeFileStorage);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 149 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.LicenseCounterTypeFileStorageSpace);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 151 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for LibrarySpace; whatever unit the limit uses is decided by MaxValueDisplay and
       // the posted MaxValue, not by this markup.
       Write(Html.TextBox("LibrarySpace.MaxValue", Model.LibrarySpace.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 153 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for LibrarySpace.
       Write(Html.HiddenFor(x => x.LibrarySpace.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 155 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for LibrarySpace.
       Write(Html.CheckBoxDisableableFor(x => x.LibrarySpace.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"LibrarySpace_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 156 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                         Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n</fieldset>\r\n\r\n<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 161 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Panels group holding the Panels counter, which is a separate property from the Panel
       // feature switch in the features list.
       Write(Types.LicenseCounterCategoryTypePanels);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 163 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.LicenseCounterTypePanels);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 165 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Text box for the Panels counter; do not confuse its prefix with Panel, which the features
       // list binds as an on/off flag.
       Write(Html.TextBox("Panels.MaxValue", Model.Panels.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 167 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for the Panels counter.
       Write(Html.HiddenFor(x => x.Panels.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 169 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Unlimited flag for the Panels counter.
       Write(Html.CheckBoxDisableableFor(x => x.Panels.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"Panels_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 170 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                 Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n</fieldset>\r\n\r\n");

            
            #nullable restore
#line 174 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
 // The auto-translation group renders only when EnableAutoTranslate is true. When false, no
 // MaxCharacters input, including its hidden Type, is written or posted, and MaxCharacters is
 // never read, so it may be null without breaking the render.
 if (Model.EnableAutoTranslate)
{

#line default
#line hidden
#nullable disable

// Markup inside this conditional is indented one level deeper, which changes only whitespace in
// the output.
WriteLiteral("    <fieldset>\r\n        <legend>");

            
            #nullable restore
#line 176 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           Write(Types.LicenseCounterCategoryTypeAutoTranslation);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 178 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                        // Caption for the auto-translation limit, edited
                                                                        // through MaxCharacters.
                                                                        Write(Types.LicenseCounterTypeAutoTranslation);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n            <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #nullable restore
#line 180 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           // Text box for MaxCharacters; same explicit-name and read-only handling as the
           // unconditional counters.
           Write(Html.TextBox("MaxCharacters.MaxValue", Model.MaxCharacters.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #nullable restore
#line 182 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           // Hidden Type for MaxCharacters, present only when the group renders.
           Write(Html.HiddenFor(x => x.MaxCharacters.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #nullable restore
#line 184 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           // Unlimited flag for MaxCharacters.
           Write(Html.CheckBoxDisableableFor(x => x.MaxCharacters.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n                <label");

WriteLiteral(" for=\"MaxCharacters_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 185 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                             Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n            </div>\r\n        </div>\r\n    </fieldset>\r\n");

            
            #nullable restore
#line 189 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
}

#line default
#line hidden
#nullable disable

            
            #nullable restore
#line 190 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
 // The whole analysis fieldset depends on EnableTorriraIntelligence. The text-highlight and
 // heat-map rows are nested inside it, so they need both their own flag and this one to appear.
 if (Model.EnableTorriraIntelligence)
{

#line default
#line hidden
#nullable disable

// Opens the analysis fieldset; its first row, sentiment analysis, needs no flag beyond the one
// guarding the fieldset.
WriteLiteral("    <fieldset>\r\n        <legend>");

            
            #nullable restore
#line 192 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           Write(Types.LicenseCounterCategoryTypeSentimentAnalysis);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n            <div");

// The sentiment caption alone adds long-label to the title cell; every other row uses title only.
WriteLiteral(" class=\"title long-label\"");

WriteLiteral(">");

            
            #nullable restore
#line 194 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                         Write(Types.LicenseCounterLabelSentimentAnalysis);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n            <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #nullable restore
#line 196 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           // Text box for SentimentAnalysisOnSurveyCompletes; it must be non-null whenever
           // EnableTorriraIntelligence is true.
           Write(Html.TextBox("SentimentAnalysisOnSurveyCompletes.MaxValue", Model.SentimentAnalysisOnSurveyCompletes.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #nullable restore
#line 198 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           // Hidden Type for SentimentAnalysisOnSurveyCompletes.
           Write(Html.HiddenFor(x => x.SentimentAnalysisOnSurveyCompletes.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #nullable restore
#line 200 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
           // Unlimited flag for SentimentAnalysisOnSurveyCompletes.
           Write(Html.CheckBoxDisableableFor(x => x.SentimentAnalysisOnSurveyCompletes.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n                <label");

WriteLiteral(" for=\"SentimentAnalysisOnSurveyCompletes_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 201 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                     Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n            </div>\r\n        </div>\r\n");

            
            #nullable restore
#line 204 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
         // When EnableTextHighlighter is false, TextHighlightOnSurveyCompletes is not read at all,
         // so a null value there is harmless; when true it must be non-null.
         if (Model.EnableTextHighlighter)
        {

#line default
#line hidden
#nullable disable

WriteLiteral("            <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 206 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                Write(Types.LicenseCounterTypeTextHighlight);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n                <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #nullable restore
#line 208 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
               // Text box for TextHighlightOnSurveyCompletes, indented one more level than the
               // sentiment row because it sits inside two conditionals.
               Write(Html.TextBox("TextHighlightOnSurveyCompletes.MaxValue", Model.TextHighlightOnSurveyCompletes.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #nullable restore
#line 210 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
               // Hidden Type for TextHighlightOnSurveyCompletes.
               Write(Html.HiddenFor(x => x.TextHighlightOnSurveyCompletes.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #nullable restore
#line 212 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
               // Unlimited flag for TextHighlightOnSurveyCompletes.
               Write(Html.CheckBoxDisableableFor(x => x.TextHighlightOnSurveyCompletes.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n                    <label");

WriteLiteral(" for=\"TextHighlightOnSurveyCompletes_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 213 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                             Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n                </div>\r\n            </div>\r\n");

            
            #nullable restore
#line 216 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
        }

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

            
            #nullable restore
#line 218 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
         // EnableHeatMap is tested independently of EnableTextHighlighter, so beneath the
         // sentiment row either, both or neither of the two nested rows can appear.
         if (Model.EnableHeatMap)
        {

#line default
#line hidden
#nullable disable

WriteLiteral("            <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 220 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                                Write(Types.LicenseCounterTypeImageHeatMap);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n                <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #nullable restore
#line 222 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
               // Text box for ImageHeatMapAnalysis; read only when both this flag and the fieldset
               // flag are true.
               Write(Html.TextBox("ImageHeatMapAnalysis.MaxValue", Model.ImageHeatMapAnalysis.MaxValueDisplay, Model.IsReadOnly ? (object)new { disabled = "disabled", @class = "v-counter" } : new { @class = "v-counter" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #nullable restore
#line 224 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
               // Hidden Type for ImageHeatMapAnalysis.
               Write(Html.HiddenFor(x => x.ImageHeatMapAnalysis.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #nullable restore
#line 226 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
               // Unlimited flag for ImageHeatMapAnalysis.
               Write(Html.CheckBoxDisableableFor(x => x.ImageHeatMapAnalysis.Unlimited, Model.IsReadOnly, new { @class = "v-unlimited" }));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n                    <label");

WriteLiteral(" for=\"ImageHeatMapAnalysis_Unlimited\"");

WriteLiteral(">");

            
            #nullable restore
#line 227 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                              Write(Labels.Unlimited);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n                </div>\r\n            </div>\r\n");

            
            #nullable restore
#line 230 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
        }

#line default
#line hidden
#nullable disable

// Closes the analysis fieldset after both nested conditionals, still inside the outer one, so the
// fieldset tags stay paired in every flag combination.
WriteLiteral("    </fieldset>\r\n");

            
            #nullable restore
#line 232 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
}

#line default
#line hidden
#nullable disable

// The features list renders for every license, regardless of any model flag.
WriteLiteral("<fieldset>\r\n    <legend>");

            
            #nullable restore
#line 234 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Legend text from the Titles resources, unlike the counter groups, whose legends come from
       // Types.
       Write(Titles.Features);

#line default
#line hidden
#nullable disable

WriteLiteral("</legend>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 236 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeWebApi);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

// The middle cell is left empty because features have no numeric limit; keeping it holds the
// three-cell layout aligned with the counter rows above.
WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 238 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Feature switches bind to X.Enabled instead of X.Unlimited and pass null attributes, so
       // they carry no extra class, unlike the counter checkboxes; IsReadOnly still disables them.
       Write(Html.CheckBoxDisableableFor(x => x.WebAPI.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 239 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Hidden Type for the WebAPI feature; it follows the checkbox here, an order that has no
       // effect on binding because the posted names differ.
       Write(Html.HiddenFor(x => x.WebAPI.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

// Points at WebAPI_Enabled, the id derived from WebAPI.Enabled; the casing must match the property
// name exactly.
WriteLiteral(" for=\"WebAPI_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 240 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                             Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 244 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypePanel);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 246 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Panel here is an on/off feature, separate from the Panels counter earlier in the form.
       Write(Html.CheckBoxDisableableFor(x => x.Panel.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 247 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.Panel.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"Panel_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 248 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                          Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 252 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeAdvancedLogic);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 254 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // The property is spelled AdvanceLogic while the caption uses FeatureTypeAdvancedLogic; the
       // lambda, the hidden Type and the label's for value all use the property spelling.
       Write(Html.CheckBoxDisableableFor(x => x.AdvanceLogic.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 255 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.AdvanceLogic.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"AdvanceLogic_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 256 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                   Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 260 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeQuotas);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 262 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Quotas feature switch, with its hidden Type and caption following the same pattern.
       Write(Html.CheckBoxDisableableFor(x => x.Quotas.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 263 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.Quotas.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"Quotas_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 264 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                             Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 268 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeAdvancedDataProcessing);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 270 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // DataProcessing is captioned as advanced data processing; binding follows the property
       // name.
       Write(Html.CheckBoxDisableableFor(x => x.DataProcessing.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 271 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.DataProcessing.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"DataProcessing_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 272 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                    Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 276 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeAdvancedReporting);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 278 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Reporting feature switch, captioned as advanced reporting.
       Write(Html.CheckBoxDisableableFor(x => x.Reporting.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 279 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.Reporting.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"Reporting_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 280 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                  Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 284 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeManageUserPermissions);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 286 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // UserPermissions feature switch, captioned as managing user permissions.
       Write(Html.CheckBoxDisableableFor(x => x.UserPermissions.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 287 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.UserPermissions.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"UserPermissions_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 288 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                       Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 292 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeLookupTables);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 294 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // LookupTable feature switch; the property is singular while the caption resource is
       // FeatureTypeLookupTables.
       Write(Html.CheckBoxDisableableFor(x => x.LookupTable.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 295 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.LookupTable.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"LookupTable_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 296 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                   Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 300 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeFileUploadQuestion);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 302 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // FileUpload feature switch, captioned as the file upload question.
       Write(Html.CheckBoxDisableableFor(x => x.FileUpload.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 303 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.FileUpload.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"FileUpload_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 304 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                     Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 308 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeOffline);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 310 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // Offline feature switch; it is independent of the MobileOfflineResponses counter, and
       // nothing in this view links the two.
       Write(Html.CheckBoxDisableableFor(x => x.Offline.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 311 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.Offline.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"Offline_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 312 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                              Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #nullable restore
#line 317 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                                                                    Write(Types.FeatureTypeSMS);

#line default
#line hidden
#nullable disable

WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field inline-field\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"field inline-field right\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 319 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       // SMS feature switch, the last row in the features list.
       Write(Html.CheckBoxDisableableFor(x => x.SMS.Enabled, Model.IsReadOnly, null));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #nullable restore
#line 320 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
       Write(Html.HiddenFor(x => x.SMS.Type));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"SMS_Enabled\"");

WriteLiteral(">");

            
            #nullable restore
#line 321 "..\..\Areas\Admin\Views\Shared\_LicenseEditor.cshtml"
                         Write(Labels.Enabled);

#line default
#line hidden
#nullable disable

// Closes the features fieldset and ends the fragment; nothing after it is written, so any save
// button or form closing tag comes from the page that renders this editor.
WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n\r\n</fieldset>\r\n");

        }
    }
}
#pragma warning restore 1591
