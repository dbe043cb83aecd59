/*
 * Renders a modal dialog for connecting or reviewing a Salesforce-style integration, built from a
 * strongly typed login model and localized resource strings. Execute first picks the dialog
 * layout, then registers style and script sections for that layout to place, then writes the body.
 * The body holds an account details table, an account type chooser and a footer with Next and
 * Cancel. Three model properties are written into inline display styles, so the model decides
 * which of these blocks are visible. A closing script block exposes localized messages as
 * JavaScript objects, and a small factory class in a second namespace returns new instances of
 * this page and a sibling page.
 */
namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Optimization;
    using System.Web.WebPages;

    #line default
    #line hidden

    /// <summary>
    /// View page typed to SfCustomIntegrationLoginModel, so every Model access in Execute is
    /// checked against that model at compile time.
    /// </summary>
    public class _Page_Areas_Settings_Views_Integrations_SFCustomIntegrationLogin_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.SfCustomIntegrationLoginModel>
    {
        public _Page_Areas_Settings_Views_Integrations_SFCustomIntegrationLogin_cshtml()
        {
        }

        /// <summary>
        /// Casts the current HTTP context's application object to the site's global_asax type; the
        /// cast throws if the running application object is of another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole response in source order: literal markup through WriteLiteral, and
        /// model or resource values through Write, which HTML-encodes them.
        /// </summary>
        public override void Execute()
        {
#line 4 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
  
    // Set before any output so the page body is wrapped in the shared dialog layout rather than
    // the default one.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden

            WriteLiteral("\r\n\r\n");

            // The section lambda is not run here; the layout calls it where it renders the
            // "styles" section, and MVC raises an error if a defined section is never rendered by
            // the layout.
            DefineSection("styles", () => {
                WriteLiteral("\r\n    ");
#line 7 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
// Emits the link tags for the named style bundle; with optimizations on this is one bundled URL,
// otherwise one tag per file.
Write(Styles.Render("~/Content/Style/Settings/Integrations/sfcustomintegration/css"));

#line default
#line hidden
                WriteLiteral("\r\n");
            }
            );

            WriteLiteral("\r\n");

            // Same deferral as the styles section: the layout decides where the bundle's script
            // tags appear.
            DefineSection("scripts", () => {
                WriteLiteral("\r\n    ");
#line 10 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
Write(Scripts.Render("~/bundles/settings/integrations/sfcustomintegration"));

#line default
#line hidden
                WriteLiteral("\r\n");
            }
            );

            WriteLiteral("\r\n<div class=\"sfcustomintegration-login-enlarge\">\r\n    <div class=\"modernEdito" +
"r\">\r\n        <div class=\"header\">\r\n            <div class=\"title fullscreen-ti" +
"tle\">");
#line 15 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                     Write(Resources.Labels.SF_Integration);

#line default
#line hidden
            WriteLiteral("</div>\r\n        </div>\r\n        <div class=\"content contentPadding\">\r\n       " +
"     <div class=\"sf-custom-integration\">\r\n                <div class=\"sf-accountD" +
"etails\" style = \"display:");
#line 18 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                   // The value lands inside style="display:…", so it
                                                   // must be a CSS display value such as none or block;
                                                   // an empty value leaves the element at its default
                                                   // display.
                                                   Write(Model.AccountDetailsDisplay);

#line default
#line hidden
            WriteLiteral("\">\r\n                    <p class=\"sf-accountDetails-display-title\"> ");
#line 19 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                          Write(Resources.InlineTexts.SF_Integration_Account_Details);

#line default
#line hidden
            WriteLiteral("</p>\r\n                    <table class=\"account-details-table\">\r\n       " +
"                 <tr class=\"instanceType\"><td><p>");
#line 21 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                    Write(Resources.InlineTexts.SF_Integration_InstanceType);

#line default
#line hidden
            WriteLiteral(" : </p></td><td class=\"input-details-td\"><label>");
#line 21 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                                                                                                     // The three labels in this table take values
                                                                                                                                     // straight from the model and HTML-encode them, so a
                                                                                                                                     // null property renders as empty text rather than
                                                                                                                                     // failing.
                                                                                                                                     Write(Model.InstanceType);

#line default
#line hidden
            WriteLiteral("</label></td></tr>\r\n                        <tr class=\"instanceUrl\"><td><p>");
#line 22 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                  Write(Resources.InlineTexts.SF_Integration_InstanceUrl);

#line default
#line hidden
            WriteLiteral(" : </p></td><td class=\"input-details-td\"><label>");
#line 22 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                                                                                                  Write(Model.InstanceUrl);

#line default
#line hidden
            WriteLiteral("</label></td></tr>\r\n                        <tr class=\"createdOn\"><td><p>");
#line 23 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                Write(Resources.Labels.ConnectedOn);

#line default
#line hidden
            WriteLiteral(" : </p></td><td class=\"input-details-td\"><label>");
#line 23 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                                                                                        Write(Model.CreatedOn);

#line default
#line hidden
            WriteLiteral("</label></td></tr>\r\n                    </table>\r\n                </div>" +
"\r\n                <div class=\"sf-accountType-selection-div\" style = \"displa" +
"y:");
#line 26 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                                              // Works alongside AccountDetailsDisplay and
                                                                              // ConnectButtonDisplay: together they decide whether
                                                                              // the dialog shows an existing connection or the
                                                                              // account type chooser with its Next button.
                                                                              Write(Model.AccountTypeSelectionDisplay);

#line default
#line hidden
            WriteLiteral("\">\r\n                    <p class=\"sf-accountType-selection-title\"><b>");
#line 27 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                           Write(Resources.InlineTexts.SF_Integration_Choose_SF_Account);

#line default
#line hidden
            // The two choices are told apart in markup by the prod and sandbox classes and by the
            // data-id values 1 and 2.
            WriteLiteral("</b></p>\r\n                    <div class=\"sf-accountType prod\" data-id=\"" +
"1\">\r\n                        <p>");
#line 29 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                      Write(Resources.InlineTexts.SF_Integration_Prod_Account);

#line default
#line hidden
            WriteLiteral("</p>\r\n                    </div>\r\n                    <div class=\"sf-acc" +
"ountType sandbox\" data-id=\"2\">\r\n                        <p>");
#line 32 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                      Write(Resources.InlineTexts.SF_Integration_Sandbox_Account);

#line default
#line hidden
            WriteLiteral("</p>\r\n                    </div>\r\n                </div>                " +
"\r\n            </div>\r\n        </div>\r\n        <div class=\"footer fixed\">\r\n    " +
"        <input type=\"button\" id=\"btnSfConnectNext\" class=\"button primary\"");
            // The Next label goes through WriteAttribute as a non-literal part, so the localized
            // text is encoded as an attribute value inside value="…".
            WriteAttribute("value", Tuple.Create(" value=\"", 2340), Tuple.Create("\"", 2370)
#line 38 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
, Tuple.Create(Tuple.Create("", 2348), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Next
#line default
#line hidden
, 2348), false)
);
            WriteLiteral(" style = \"display:");
#line 38 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                                                                          // Hides or shows the Next button on its own,
                                                                                                          // independent of the two content blocks above.
                                                                                                          Write(Model.ConnectButtonDisplay);

#line default
#line hidden
            // Cancel is a span, not a submit control; clicking it calls close on the global
            // modalDialog object and sends nothing to the server.
            WriteLiteral("\">\r\n            <span id=\"closeButton\" class=\"link-button button-cancel\" onclic" +
"k=\"modalDialog.close()\">");
#line 39 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                                                                   Write(Resources.Labels.Cancel);

#line default
#line hidden
            // The script declares resources and errorResources with var at top level, making them
            // global objects that other scripts on the page can read by key.
            WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    var resou" +
"rces = {\r\n        \"SF_Integration\":\"");
#line 45 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                    // Html.Raw skips encoding, so each resource text is placed as-is inside a
                    // double-quoted JavaScript string; the text must contain no unescaped double
                    // quote, backslash or line break, or the script will not parse.
                    Write(Html.Raw(Resources.Labels.SF_Integration));

#line default
#line hidden
            WriteLiteral("\",\r\n\t\t\"SF_Integration_Connection_Successful\": \"");
#line 46 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                         Write(Html.Raw(Resources.InlineTexts.SF_Integration_Connection_Successful));

#line default
#line hidden
            WriteLiteral("\"\r\n    };\r\n\r\n    var errorResources = {\r\n        \"SF_Integration_Error_Acc" +
"ountType_Selection_Required\":\"");
#line 50 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                          // Error messages follow the same rule as resources
                                                          // above; the keys match the resource names so script
                                                          // can look them up by the same identifiers.
                                                          Write(Html.Raw(Resources.ErrorMessages.SF_Integration_Error_AccountType_Selection_Required));

#line default
#line hidden
            WriteLiteral("\",\r\n\t    \"SF_Integration_Error_Disconnecting_Integration\": \"");
#line 51 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                                         Write(Html.Raw(Resources.ErrorMessages.SF_Integration_Error_Disconnecting_Integration));

#line default
#line hidden
            WriteLiteral("\",\r\n\t    \"SF_Integration_Connectivity_Error\": \"");
#line 52 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                         Write(Html.Raw(Resources.ErrorMessages.SF_Integration_Connectivity_Error));

#line default
#line hidden
            WriteLiteral("\",\r\n\t    \"SF_Integration_Integration_Error\": \"");
#line 53 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                        Write(Html.Raw(Resources.ErrorMessages.SF_Integration_Integration_Error));

#line default
#line hidden
            WriteLiteral("\",\r\n\t    \"SF_Integration_InValid_SF_Instance_Url\": \"");
#line 54 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                           Write(Html.Raw(Resources.ErrorMessages.SF_Integration_InValid_SF_Instance_Url));

#line default
#line hidden
            WriteLiteral("\",\r\n\t    \"SF_Integration_Error_Resetting_Status\": \"");
#line 55 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegrationLogin.cshtml"
                                           Write(Html.Raw(Resources.ErrorMessages.SF_Integration_Error_Resetting_Status));

#line default
#line hidden
            // Closes errorResources and the script tag; nothing is written after this, so the
            // layout receives the finished body.
            WriteLiteral("\"\r\n    };\r\n</script>");
        }
    }
}
namespace __ASP
{
    #pragma warning disable 1591

    /// <summary>
    /// Holds only static factory methods; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_pv5b3xgl
    {
        private FastObjectFactory_app_web_pv5b3xgl()
        {
        }

        /// <summary>
        /// Returns a new instance of the sibling SFCustomIntegration page, typed as object so
        /// callers need no compile-time reference to the page class.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_Integrations_SFCustomIntegration_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Integrations_SFCustomIntegration_cshtml();
        }

        /// <summary>
        /// Same as the method above for the login page in this file, which relies on its public
        /// parameterless constructor.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_Integrations_SFCustomIntegrationLogin_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Integrations_SFCustomIntegrationLogin_cshtml();
        }
    }

    #pragma warning restore 1591
}
