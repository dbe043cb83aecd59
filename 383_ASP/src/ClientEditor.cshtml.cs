/*
 * Renders the admin dialog that creates or edits a client and posts it back as one multipart form.
 * Execute sets a dialog layout, registers a jQuery script that shows or hides the SAML settings
 * block, and then writes the form. The form has four fieldsets: general settings, integration
 * switches, analytics credentials and SAML single sign-on. Each field is bound to a property of
 * ClientEditorModel by an expression, so the posted field names line up with the model for binding
 * on the way back. The model must already hold its option lists and a non-null SAMLConfig before
 * rendering starts.
 */
#pragma warning disable 1591

namespace ASP {
    #line 3 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
    using A4Survey.Models;
    
    #line default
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
    using Evsano.Framework;
    using Evsano.Resources;
    
    #line 2 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
    
    #line default
    #line hidden
    using A4Survey.Areas.Admin.Models;
    
    /// <summary>
    /// Typed view page: Model is a ClientEditorModel, and every lambda below is checked against
    /// that type at build time, so renaming a model property breaks this class rather than failing
    /// silently at runtime.
    /// </summary>
    public class _Page_Areas_Admin_Views_General_ClientEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.Models.ClientEditorModel>
    {
        #line hidden
        public _Page_Areas_Admin_Views_General_ClientEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the cast throws InvalidCastException
        /// if the application object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page top to bottom into the response. WriteLiteral emits markup
        /// unchanged, while Write HTML-encodes its argument unless the value is already an
        /// IHtmlString, as helper results are.
        /// </summary>
        public override void Execute()
        {
            
            #line 4 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
   
    // Set before any output so the body is placed inside the dialog layout. The "scripts" section
    // defined below only appears where that layout renders it.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

// Registers the "scripts" section as a delegate; its markup is written when the layout asks for
// the section, not at this point in the body.
DefineSection("scripts", () => {

WriteLiteral("\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// On document ready, the script selects every input named SAMLEnabled and the #SAMLFields block.
// It toggles the block on each change and also calls the toggle once, so the initial visibility
// follows the value already in the model. For example, an unchecked box hides the block at load.
// `.is(":checked")` is true if any matched input is checked.
WriteLiteral(">\r\n        $(document).ready(function () {\r\n            var $samlEnable = $(\'input" +
"[name=SAMLEnabled]\');\r\n            var $samlFields = $(\'#SAMLFields\');\r\n\r\n       " +
"     function toggleSAMLFields() {\r\n                if ($samlEnable.is(\":chec" +
"ked\")) $samlFields.show();\r\n                else $samlFields.hide();\r\n        " +
"    }\r\n\r\n            $samlEnable.on(\"change\", toggleSAMLFields);\r\n            " +
"toggleSAMLFields();\r\n        });\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

            
            #line 36 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
    // Posts to the ClientEditor action of the General controller. multipart/form-data is needed
    // because the certificate file input below uploads a file, which a url-encoded form would not
    // carry. The using block writes the closing form tag when it ends, so every field must stay
    // inside it.
    using (Html.BeginForm("ClientEditor", "General", FormMethod.Post, new { enctype = "multipart/form-data" }))
    {

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"ClientEditor\"");

WriteLiteral(" class=\"modernEditor compact\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 40 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                            // A zero Id is taken to mean the client does not exist yet and shows
                            // the "new" title; any other Id, e.g. 42, shows the "edit" title.
                            Write(Model.Id == 0 ? Resources.Titles.NewClient : Resources.Titles.EditClient);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"ClientEditorContainer\"");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n            <fieldset>\r\n                <legend>");

            
            #line 44 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                   Write(Resources.Labels.General);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n");

WriteLiteral("                ");

            
            #line 46 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // Each Section* helper takes a property expression and a label. The expression becomes
           // the input name (here "Name"), which is what lets the posted value bind back onto the
           // same property.
           Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.CompanyName));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 49 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.AdminEmail, Resources.Labels.AdminEmail));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 52 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // Password and confirmation are separate fields; nothing in this view compares them.
           Write(Html.SectionPasswordFor(x => x.AdminPassword, Resources.Labels.AdminPassword));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 55 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionPasswordFor(x => x.ConfirmAdminPassword, Resources.Labels.ConfirmPassword));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 58 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // Options come from lists on the model (Languages, SupportedUITimeZones, Currencies),
           // so the code that builds the model has to fill them before the view renders.
           Write(Html.SectionDropDownListFor(m => m.Language, Model.Languages));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 61 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionDropDownListFor(m => m.TimeZone, Model.SupportedUITimeZones));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 64 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionDropDownListFor(m => m.Currency, Model.Currencies));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 67 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // A checkbox bound to a bool property; unchecked means respondent IP persistence stays
           // on.
           Write(Html.SectionCheckBoxFor(x => x.DisableRespondentIpPersistence, Resources.Labels.DisableRespondentIpPersistence));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 70 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.CustomSurveyEngineURL, Resources.Labels.CustomSurveyEngineURL));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 73 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // No option list is passed here, unlike the other drop-downs; the enum helper is given
           // only the property and a label.
           Write(Html.SectionEnumDropDownListFor(x => x.ApplicationMode, Resources.Labels.ApplicationMode));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 76 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // A plain text box bound to a day count, so a non-numeric entry is only caught when the
           // post is bound or validated, not here.
           Write(Html.SectionTextBoxFor(x => x.RecycleBinRetentionInDays, Resources.Labels.SurveyRetentionPeriodSetting));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </fieldset>\r\n\r\n            <fieldset>\r\n                <legend>");

            
            #line 80 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                   Write(Resources.Labels.Integrations);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n");

WriteLiteral("                ");

            
            #line 82 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // The two integration switches sit in their own fieldset and are independent checkboxes
           // with no script attached.
           Write(Html.SectionCheckBoxFor(x => x.EnableSalesforceIntegration, Resources.Labels.IntegrationsEnableSalesforce));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 83 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionCheckBoxFor(x => x.EnableTorriraIntelligence, Resources.Labels.IntegrationsEnableTorriraIntelligence));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </fieldset>\r\n\r\n            <fieldset>\r\n                <legend>");

            
            #line 86 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                   Write(Resources.Labels.TorriraAnalytics);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n");

WriteLiteral("                ");

            
            #line 88 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // The analytics connection settings, including the client secret, are plain text boxes,
           // so their current values are written into the page as visible input values.
           Write(Html.SectionTextBoxFor(x => x.MarketSightId, Resources.Labels.MarketSightId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 91 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.MarketSightClientId, Resources.Labels.MarketSightClientId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 94 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.MarketSightClientSecret, Resources.Labels.MarketSightClientSecret));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 97 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.MarketSightBaseUrl, Resources.Labels.MarketSightBaseUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </fieldset>\r\n\r\n            <fieldset>\r\n                <legend>");

            
            #line 100 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                   Write(Resources.Labels.SAML);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n");

WriteLiteral("                ");

            
            #line 102 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // This checkbox's input name, SAMLEnabled, is what the script selects. Renaming the
           // property without changing the script's selector stops the block below from toggling.
           Write(Html.SectionCheckBoxFor(x => x.SAMLEnabled, Resources.Labels.SAMLEnable));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

// Wraps every SAML setting that the script hides. Hiding uses display only, so these inputs are
// still submitted with the form while hidden.
WriteLiteral(" id=\"SAMLFields\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 105 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // A nested expression yields the dotted name "SAMLConfig.SpEntityId", which binds into
           // the nested SAMLConfig object on post.
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SpEntityId, Resources.Labels.SAMLSpEntityId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 108 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // A boolean radio pair; the two trailing labels are passed in No, Yes order for the
           // false and true buttons.
           Write(Html.SectionBooleanRadioButtonFor(x => x.SAMLConfig.ValidateCertificates, Resources.Labels.SAMLValidateCertificates, Resources.Labels.No, Resources.Labels.Yes));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 111 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.MetadataLocation, Resources.Labels.SAMLMetadataLocation));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 114 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionBooleanRadioButtonFor(x => x.SAMLConfig.LoadMetadata, Resources.Labels.SAMLLoadMetadata, Resources.Labels.No, Resources.Labels.Yes));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 117 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionCheckBoxFor(x => x.SAMLConfig.AllowUnsolicitedAuthnResponse, Resources.Labels.SAMLAllowUnsolicitedAuthnResponse));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 120 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // Unlike the next two drop-downs, no label argument is passed here.
           Write(Html.SectionDropDownListFor(x => x.SAMLConfig.HttpBinding, Model.SamlHttpBindings));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 123 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // The third argument is the label; the options come from the model's
           // SamlSigningBehaviors list.
           Write(Html.SectionDropDownListFor(x => x.SAMLConfig.SigningBehavior, Model.SamlSigningBehaviors, Resources.Labels.SAMLSigningBehavior));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 126 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionDropDownListFor(x => x.SAMLConfig.SigningAlgorithm, Model.SamlSigningAlgorithms, Resources.Labels.SAMLSigningAlgorithm));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 129 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.IdPEntityId, Resources.Labels.SAMLIdpEntityId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 132 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SignInUrl, Resources.Labels.SAMLSignInUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 135 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SignOutUrl, Resources.Labels.SAMLSignOutUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 138 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.UserIdAttribute, Resources.Labels.SAMLUserIdAttribute));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 141 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.ContextAttribute, Resources.Labels.SAMLContextAttribute));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 144 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // A file input for the X.509 validation certificate. The second expression points at
           // the uploaded file's ContentType, and this field is the reason the form is multipart.
           Write(Html.SectionFileFor(x => x.X509ValidationCertificateFile, x => x.X509ValidationCertificateFile.ContentType, Resources.Labels.SAMLValidationCertificate));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 147 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                // Reads Model.SAMLConfig directly, so a null SAMLConfig throws
                // NullReferenceException here even when SAML is disabled. A null or empty
                // certificate string skips the block entirely.
                if (!String.IsNullOrEmpty(Model.SAMLConfig.ValidationCertificate))
                {

            
            #line default
            #line hidden
            
            #line 149 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
               // Shows the stored certificate text read-only in a six-row area with an empty
               // label. Disabled controls are not submitted, so this text is never posted back and
               // cannot overwrite the stored value.
               Write(Html.SectionTextAreaFor(x => x.SAMLConfig.ValidationCertificate, "", new { disabled = "disabled", rows = 6 }));

            
            #line default
            #line hidden
            
            #line 150 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 152 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // The password entered with the uploaded certificate file.
           Write(Html.SectionPasswordFor(x => x.X509ValidationCertificatePassword, Resources.Labels.SAMLValidationCertificatePassword));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 155 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           // A Yes/No choice; the serial number, store name and store location fields that follow
           // are the signing certificate settings it refers to.
           Write(Html.SectionBooleanRadioButtonFor(x => x.SAMLConfig.OverrideSigningCertificateSettings, Resources.Labels.SAMLOverrideSigningCertificateSettings, Resources.Labels.No, Resources.Labels.Yes));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 158 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SigningCertificateSerialNumber, Resources.Labels.SAMLSigningCertificateSerialNumber));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 161 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SigningCertificateStoreName, Resources.Labels.SAMLSigningCertificateStoreName));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 164 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
           Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SigningCertificateStoreLocation, Resources.Labels.SAMLSigningCertificateStoreLocation));

            
            #line default
            #line hidden
// Closes the SAML block, its fieldset and the content container, then opens the footer, which
// stays outside the scrolling content.
WriteLiteral("\r\n            </div>\r\n            </fieldset>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

WriteLiteral(" class=\"button primary v-confirmButton button-confirm\"");

// Writes the submit button's value attribute from the localized Confirm label; the false flag
// marks the value as non-literal, so it is HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 6457), Tuple.Create("\"", 6490)
            , Tuple.Create(Tuple.Create("", 6465), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
            , 6465), false)
);

WriteLiteral(" />\r\n            <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// Cancel is a span, not a button, so it never submits the form; it closes the dialog through a
// page-level modalDialog object.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 168 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                                                             Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
// Closes the editor container; the closing form tag follows when the using block above ends.
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 171 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
