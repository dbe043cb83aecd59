/*
 * Renders the admin dialog for creating or editing a client, bound to ClientEditorModel and placed
 * inside the shared dialog layout. Execute first sets the layout and registers a scripts section.
 * It then writes one POST form back to the ClientEditor action of the General controller, with
 * fields grouped into general, integrations, analytics and SAML fieldsets through Section* helper
 * extensions. The script shows or hides the SAML fields whenever the SAMLEnabled checkbox changes,
 * and once more when the page is ready.
 */
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using TelvoTia.Areas.Admin.Models;
    using TelvoTia.Helpers;
    
    
    public class _Page_Areas_Admin_Views_General_ClientEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Admin.Models.ClientEditorModel>
    {
        public _Page_Areas_Admin_Views_General_ClientEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if that
        /// object is of another type.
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
            WriteLiteral("\r\n");

                                                        // Setting Layout wraps this page's body and sections
                                                        // in the dialog layout, which decides where the
                                                        // scripts section is emitted.
                                                        Layout = "~/Views/Shared/_LayoutDialog.cshtml";
WriteLiteral("\r\n");

            // The script finds the input by the name SAMLEnabled and the container by the id
            // SAMLFields. It calls toggleSAMLFields once on ready, so the SAML fields start hidden
            // when the box is unchecked.
            DefineSection("scripts", 
            () => {
                
                WriteLiteral("\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        $(document).ready(function () {\r\n            var $samlEnable = $(\'input[nam" +
"e=SAMLEnabled]\');\r\n            var $samlFields = $(\'#SAMLFields\');\r\n\r\n            function" +
" toggleSAMLFields() {\r\n                if ($samlEnable.is(\":checked\")) $samlFields.show();\r\n" +
"                else $samlFields.hide();\r\n            }\r\n\r\n            $samlEnable.on(\"change\", toggleSAMLFields);\r\n" +
"            toggleSAMLFields();\r\n        });\r\n    </script>\r\n");
            }
            );

WriteLiteral("\r\n");

            
            
            #line 22 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                     // The using block writes the closing form tag when it ends after the footer.
                     // The multipart/form-data encoding is what lets the browser upload the
                     // X509SigningCertificateFile input together with the other fields.
                     using (Html.BeginForm("ClientEditor", "General", FormMethod.Post, new { enctype = "multipart/form-data" }))
                    {

            
            #line default
            #line hidden
WriteLiteral("    <div id=\"ClientEditor\" class=\"modernEditor compact\">\r\n        <div class=\"heade" +
"r v-header\">\r\n            <div class=\"title\">");
// An Id of 0 marks a client that has not been saved yet and picks the "new" title. Any other Id
// shows the edit title.
Write(Model.Id == 0 ? Resources.Titles.NewClient : Resources.Titles.EditClient);
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div id=\"ClientEditorContainer\" class=\"content\">" +
"\r\n            <fieldset>\r\n                <legend>");
Write(Resources.Labels.General);
WriteLiteral("</legend>\r\n\r\n                ");
// Each Section helper takes an expression, so the input name matches the model property and model
// binding can fill it on post.
Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.CompanyName));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.AdminEmail, Resources.Labels.AdminEmail));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionPasswordFor(x => x.AdminPassword, Resources.Labels.AdminPassword));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionPasswordFor(x => x.ConfirmAdminPassword, Resources.Labels.ConfirmPassword));
WriteLiteral("\r\n\r\n                ");
// The options come from lists carried on the model (Languages, SupportedUITimeZones, Currencies),
// so whoever builds the model must fill them before the view renders.
Write(Html.SectionDropDownListFor(m => m.Language, Model.Languages));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionDropDownListFor(m => m.TimeZone, Model.SupportedUITimeZones));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionDropDownListFor(m => m.Currency, Model.Currencies));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionCheckBoxFor(x => x.DisableRespondentIpPersistence, Resources.Labels.DisableRespondentIpPersistence));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.CustomSurveyEngineURL, Resources.Labels.CustomSurveyEngineURL));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionEnumDropDownListFor(x => x.ApplicationMode, Resources.Labels.ApplicationMode));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.RecycleBinRetentionInDays, Resources.Labels.SurveyRetentionPeriodSetting));
WriteLiteral("\r\n            </fieldset>\r\n\r\n            <fieldset>\r\n                <legend>");
Write(Resources.Labels.Integrations);
WriteLiteral("</legend>\r\n\r\n                ");
Write(Html.SectionCheckBoxFor(x => x.EnableSalesforceIntegration, Resources.Labels.IntegrationsEnableSalesforce));
WriteLiteral("\r\n");
WriteLiteral("                ");
Write(Html.SectionCheckBoxFor(x => x.EnableTorriraIntelligence, Resources.Labels.IntegrationsEnableTorriraIntelligence));
WriteLiteral("\r\n            </fieldset>\r\n\r\n            <fieldset>\r\n                <legend>");
Write(Resources.Labels.TorriraAnalytics);
WriteLiteral("</legend>\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.MarketSightId, Resources.Labels.MarketSightId));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.MarketSightClientId, Resources.Labels.MarketSightClientId));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.MarketSightClientSecret, Resources.Labels.MarketSightClientSecret));
WriteLiteral("\r\n\r\n                ");
Write(Html.SectionTextBoxFor(x => x.MarketSightBaseUrl, Resources.Labels.MarketSightBaseUrl));
WriteLiteral("\r\n            </fieldset>\r\n\r\n            <fieldset>\r\n                <legend>");
Write(Resources.Labels.SAML);
WriteLiteral("</legend>\r\n\r\n                ");
Write(Html.SectionCheckBoxFor(x => x.SAMLEnabled, Resources.Labels.SAMLEnable));
// The script toggles this div by its id, so renaming the id breaks the show/hide behaviour.
WriteLiteral("\r\n\r\n                <div id=\"SAMLFields\">\r\n");
WriteLiteral("                    ");
// Nested expressions such as SAMLConfig.SignInUrl give dotted input names, which bind into the
// nested SAMLConfig object on post.
Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SignInUrl, Resources.Labels.SAMLSignInUrl));
WriteLiteral("\r\n\r\n");
WriteLiteral("                    ");
Write(Html.SectionTextBoxFor(x => x.SAMLConfig.SignOutUrl, Resources.Labels.SAMLSignOutUrl));
WriteLiteral("\r\n\r\n");
WriteLiteral("                    ");
Write(Html.SectionTextBoxFor(x => x.SAMLConfig.MetadataUrl, Resources.Labels.SAMLMetadataUrl));
WriteLiteral("\r\n\r\n");
WriteLiteral("                    ");
Write(Html.SectionTextBoxFor(x => x.SAMLConfig.UserIdAttribute, Resources.Labels.SAMLUserIdAttribute));
WriteLiteral("\r\n\r\n");
WriteLiteral("                    ");
Write(Html.SectionTextBoxFor(x => x.SAMLConfig.ContextAttribute, Resources.Labels.SAMLContextAttribute));
WriteLiteral("\r\n\r\n");
WriteLiteral("                    ");
// The file input binds to X509SigningCertificateFile, and the second expression points the helper
// at that file's ContentType.
Write(Html.SectionFileFor(x => x.X509SigningCertificateFile, x => x.X509SigningCertificateFile.ContentType, Resources.Labels.SAMLX509SigningCertificate));
WriteLiteral("\r\n\r\n");
 // Model.SAMLConfig is dereferenced here without a check, so it must not be null. The stored
 // certificate text is shown only when it is present. Because the textarea is disabled, the
 // browser does not submit it, so it only displays the certificate.
 if (!string.IsNullOrEmpty(Model.SAMLConfig.X509SigningCertificate))
                    {

            
            #line 174 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                               Write(Html.SectionTextAreaFor(x => x.SAMLConfig.X509SigningCertificate, "", new { disabled = "disabled", rows = 6 }));

            
            #line 175 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("                    ");
Write(Html.SectionPasswordFor(x => x.X509SigningCertificatePassword, Resources.Labels.SAMLX509SigningCertificatePassword));
WriteLiteral("\r\n                </div>\r\n            </fieldset>\r\n        </div>\r\n\r\n        <div " +
"class=\"footer fixed\">\r\n            <input type=\"submit\" id=\"submit\" class=\"button primar" +
"y v-confirmButton button-confirm\"");
// Writes the submit button's value from the Confirm label. The false flag marks it as a value
// rather than literal markup, so it is encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 4745), Tuple.Create("\"", 4778)
, Tuple.Create(Tuple.Create("", 4753), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
, 4753), false)
);
// Cancel is a span, not a submit input, so clicking it closes the modal through
// modalDialog.close() without posting the form.
WriteLiteral(" />\r\n            <span class=\"link-button button-cancel\" onclick=\"return modalDialog.close()\"" +
">");
Write(Resources.Labels.Cancel);
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 185 "..\..\Areas\Admin\Views\General\ClientEditor.cshtml"
                    }

            
            #line default
            #line hidden
        }
    }
}
