/*
 * Renders the settings page for the SF custom integration as HTML. Execute runs top to bottom: it
 * registers a stylesheet bundle and a script bundle into the layout's "styles" and "scripts"
 * sections, then writes a header with Connect and Disconnect buttons. Next it writes one block per
 * workflow in the model, each with an off toggle and an on toggle whose visibility comes from
 * model style strings. It ends with an inline script that assigns a global `resources` object
 * holding the connectivity flag and localized texts. Two values, the button label and the
 * `connStatus` flag, are computed once from Model.ConnectivityStatus and reused in both the button
 * and the script.
 */
namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Optimization;
    using Evsano.API.DTO;
    
    #line 6 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    using A4Survey.Areas.Settings.Models;
    
    #line default
    #line hidden

    #line 11 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    using Evsano.API.DTO.Integrations.SF_CustomIntegration;
    
    #line default
    #line hidden

    #line 12 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden

    #line 13 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    using A4Main = Resources;
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
    
    #line default
    #line hidden
    using System.IO;
    
    /// <summary>
    /// View page typed to SfCustomIntegrationModel, so `Model` exposes ConnectivityStatus and the
    /// SfWorkflows sequence used below.
    /// </summary>
    public class _Page_Areas_Settings_Views_Integrations_SFCustomIntegration_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.SfCustomIntegrationModel>
    {
        
        #line hidden
        
        #line default
        #line hidden
        public _Page_Areas_Settings_Views_Integrations_SFCustomIntegration_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; if the application instance is of
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page to the response output in document order; the two DefineSection
        /// calls only register callbacks, which the layout invokes where it renders those sections.
        /// </summary>
        public override void Execute()
        {

// Stylesheet bundle for this page, emitted wherever the layout renders the "styles" section.
DefineSection("styles", () => {
                WriteLiteral("\r\n    ");
                
                #line 21 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
Write(Styles.Render("~/Content/Style/Settings/Integrations/sfcustomintegration/css"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");
            }
            );
WriteLiteral("\r\n");
// Script bundle for this page; Scripts.Render emits one tag when bundling is enabled and one tag
// per file otherwise.
DefineSection("scripts", () => {
                WriteLiteral("\r\n    ");
                
                #line 28 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
Write(Scripts.Render("~/bundles/settings/integrations/sfcustomintegration"));

                
                #line default
                #line hidden
                WriteLiteral("\r\n");
            }
            );
WriteLiteral("\r\n<div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 34 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
// Renders the shared header partial, passing along this page's view data and model.
Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 36 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
         
            // Holds label text rather than a style: the Connected label when ConnectivityStatus is
            // true, and the Connect label when it is false.
            var btnstyle = Model.ConnectivityStatus ? Resources.Labels.Connected : Resources.Labels.Connect;
            // Encoded as "1" or "0" because it is written unquoted into the script below, where it
            // becomes the number 1 or 0.
            var connStatus = Model.ConnectivityStatus ? "1" : "0";
        
        
            
            #line default
            #line hidden
WriteLiteral("\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"btnSfConnect\"");

WriteLiteral(" class=\"button primary\"");

// Emits value="..." on the connect button using the label chosen above, HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 646), Tuple.Create("\"", 668)
            
            #line 42 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
, Tuple.Create(Tuple.Create("", 654), Tuple.Create<System.Object, System.Int32>(btnstyle
            
            #line default
            #line hidden
, 654), false)
);

// Clicking calls a global script function by this exact name, so renaming it requires matching
// changes in the page scripts.
WriteLiteral(" onclick=\"checkforInitialConnectivityToSalesforce()\"");

WriteLiteral(" />\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"btnSfDisConnect\"");

WriteLiteral(" class=\"button important\"");

// The Disconnect button is written regardless of connectivity state, with its label taken from
// resources.
WriteAttribute("value", Tuple.Create(" value=\"", 800), Tuple.Create("\"", 836)
            
            #line 43 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
, Tuple.Create(Tuple.Create("", 808), Tuple.Create<System.Object, System.Int32>(Resources.Labels.DisConnect
            
            #line default
            #line hidden
, 808), false)
);

// Calls the global handleDisconnect function, whose confirmation and success texts come from the
// `resources` object written at the end of the page.
WriteLiteral(" onclick=\"handleDisconnect()\"");

WriteLiteral("/>\r\n    </div>\r\n</div>\r\n\r\n\r\n<div");

WriteLiteral(" class=\"sf-customIntegration-Content\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"sf-workflows\"");

WriteLiteral(">\r\n        <p");

WriteLiteral(" class=\"sf-workflows-title\"");

WriteLiteral(">");

            
            #line 49 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                      Write(Resources.Labels.SF_Workflows);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n        <div");

WriteLiteral(" class=\"sf-workflows-container\"");

WriteLiteral(">\r\n");

            
            #line 51 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
             // Writes one workflow block per item in order; an empty list leaves the container
             // empty, and a null SfWorkflows makes foreach throw NullReferenceException.
             foreach (SfWorkflow sfWorkflow in Model.SfWorkflows)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"workflow\"");

WriteLiteral(" data-id=\"");

            
            #line 53 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                          // Ties the block to its workflow through the
                                          // HTML-encoded Id, so script can tell which workflow a
                                          // toggle belongs to.
                                          Write(sfWorkflow.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"workflow-info\"");

WriteLiteral(">\r\n                        <p");

WriteLiteral(" class=\"workflow-title\"");

WriteLiteral(">");

            
            #line 55 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                              Write(sfWorkflow.Title);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                        <p");

WriteLiteral(" class=\"workflow-description\"");

WriteLiteral(">");

            
            #line 56 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                                     Write(sfWorkflow.Description);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"workflow-status\"");

WriteLiteral(">\r\n                        <div");

// Both toggles are always written, and only their display style differs; the off toggle carries
// data-id 0 and the on toggle carries data-id 1.
WriteLiteral(" class=\"status-item off\"");

WriteLiteral(" data-id=\"0\"");

// Builds style="display:" followed by WorkflowOffCssStyle. For example, the value "none" gives
// style="display:none". The fixed "display:" text is written as is, and the model value is
// HTML-encoded.
WriteAttribute("style", Tuple.Create(" style=\"", 1572), Tuple.Create("\"", 1617)
, Tuple.Create(Tuple.Create("", 1580), Tuple.Create("display:", 1580), true)
            
            #line 58 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                                                   , Tuple.Create(Tuple.Create("", 1588), Tuple.Create<System.Object, System.Int32>(sfWorkflow.WorkflowOffCssStyle
            
            #line default
            #line hidden
, 1588), false)
);

WriteLiteral(">\r\n                            <i");

WriteLiteral(" class=\"fa fa-toggle-off\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"status-item on\"");

WriteLiteral(" data-id=\"1\"");

// Same construction as the off toggle, using WorkflowOnCssStyle; the model is expected to give the
// two toggles opposite display values so that only one shows.
WriteAttribute("style", Tuple.Create(" style=\"", 1797), Tuple.Create("\"", 1841)
, Tuple.Create(Tuple.Create("", 1805), Tuple.Create("display:", 1805), true)
            
            #line 60 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                                                  , Tuple.Create(Tuple.Create("", 1813), Tuple.Create<System.Object, System.Int32>(sfWorkflow.WorkflowOnCssStyle
            
            #line default
            #line hidden
, 1813), false)
);

WriteLiteral(">\r\n                            <i");

WriteLiteral(" class=\"fa fa-toggle-on\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n");

            
            #line 65 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
            }

            
            #line default
            #line hidden
// Opens an inline script that assigns the global `resources` object, making server-side state and
// localized strings readable by the page scripts.
WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    var resources = {\r\n        \"Con" +
"nectivityStatus\":");

            
            #line 72 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                       // Written without quotes, so the script property is the number 1 when
                       // connected and 0 when not.
                       Write(connStatus);

            
            #line default
            #line hidden
WriteLiteral(",\r\n\r\n\t\t\"Connect\": \"");

            
            #line 74 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
               // Html.Raw skips HTML encoding inside the quoted script string, so an ampersand in
               // the label stays "&" instead of becoming "&amp;".
               Write(Html.Raw(Resources.Labels.Connect));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\"Confirm\":\"");

            
            #line 75 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                // Confirm button text for the disconnect dialog, written raw in the same way as
                // the Connect text.
                Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\r\n        \"SF_Integration_Disconnect_Confirmation_Title\": \"");

            
            #line 77 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                                     // Title text shown when asking the user to confirm a
                                                     // disconnect.
                                                     Write(Html.Raw(Resources.InlineTexts.SF_Integration_Disconnect_Confirmation_Title));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\"SF_Integration_Disconnect_Confirmation_Body\": \"");

            
            #line 78 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                                                 // Body text of the disconnect confirmation.
                                                                 Write(Html.Raw(Resources.InlineTexts.SF_Integration_Disconnect_Confirmation_Body));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\"SF_Integration_Disconnected_Successfully\": \"");

            
            #line 79 "..\..\Areas\Settings\Views\Integrations\SFCustomIntegration.cshtml"
                                                                // Message shown after a disconnect succeeds.
                                                                Write(Html.Raw(Resources.InlineTexts.SF_Integration_Disconnected_Successfully));

            
            #line default
            #line hidden
// Closes the last string property, the `resources` object and the script element; the last
// property has no trailing comma.
WriteLiteral("\"\r\n    };\r\n</script>");

        }
    }
}
#pragma warning restore 1591
