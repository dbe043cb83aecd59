namespace ASP {
    using System;
    using System.Runtime.CompilerServices;
    using System.Security.Authentication;
    using System.Timers;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    using TelvoTia;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using Evsano.API.Settings;
    using Resources;
    

    
    #line 2 "..\..\..\..\Areas\Survey\Views\Settings\Access.cshtml"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.18.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Settings/Access.cshtml")]
    public class _Page_Areas_Survey_Views_Settings_Access_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SettingsAccessModel> {
        public _Page_Areas_Survey_Views_Settings_Access_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 4 "..\..\..\..\Areas\Survey\Views\Settings\Access.cshtml"
  
    Layout = "~/Areas/Survey/Views/Shared/_LayoutSettings.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {
WriteLiteral("\r\n    <script>\r\n        var isReadOnly = ");


              Write(Model.IsReadonly.ToString().ToLower());

WriteLiteral(";\r\n    </script>\r\n");
}));

WriteLiteral("\r\n");


           
  
    Write(Html.HiddenFor(x => x.QuestionnaireId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div class=\"editorPage flex-container v-surveyAccessSettings\">\r\n    <div class=" +
"\"flex-section\">\r\n        <div class=\"sectionTitle\">");


                                Write(Titles.SurveySettingsAccess);

WriteLiteral("</div>\r\n        <div class=\"content\">\r\n            <div class=\"section\">\r\n              " +
"  <div class=\"title\">");


                            Write(Html.LabelFor(model => model.Mode, InlineTexts.SurveyAccess));

WriteLiteral(":</div>\r\n                <div class=\"field\">\r\n                    <label>");


                      Write(Html.RadioButtonFor(model => model.Mode, SurveyAccessModes.Open, ViewHelpers.GetHtmlAttributes(Html, Model.IsReadonly)));

WriteLiteral(" ");


                                                                                                                                Write(Labels.OpenAccess);

WriteLiteral("</label>\r\n                    <label>");


                      Write(Html.RadioButtonFor(model => model.Mode, SurveyAccessModes.InvitationOnly, ViewHelpers.GetHtmlAttributes(Html, "h-disablePinControls", Model.IsReadonly)));

WriteLiteral(" ");


                                                                                                                                                                                                                                                                       Write(Labels.ByInvitationOnly);

WriteLiteral("</label>\r\n");


                     if (Model.IsSAMLEnabled)
                    {

WriteLiteral("                        <label>");


                          Write(Html.RadioButtonFor(model => model.Mode, SurveyAccessModes.SAML, ViewHelpers.GetHtmlAttributes(Html, "h-isSAMLAuthentification h-disablePinControls", Model.IsReadonly)));

WriteLiteral(" ");


                                                                                                                                                                                                                                                                                                               Write(Labels.SAML);

WriteLiteral("</label>\r\n");


                    }

WriteLiteral("                    ");


               if (Model.HasCustomAccessMode)
                {

WriteLiteral("                        <label>");


                          Write(Html.RadioButtonFor(model => model.Mode, SurveyAccessModes.Custom, ViewHelpers.GetHtmlAttributes(Html, Model.CustomAccessModeCssClasses, Model.IsReadonly)));


                                                                                                                                                                                                 Write(Model.CustomAccessModeLabel);

WriteLiteral("</label>\r\n");


                }

WriteLiteral("                </div>\r\n            </div>\r\n\r\n");


             if (Model.IsSAMLEnabled)
            {

                
            
            #line default
            #line hidden
            
            #line 38 "..\..\..\..\Areas\Survey\Views\Settings\Access.cshtml"
           Write(Html.SectionTextBoxFor(model => model.SAMLAttribute, InlineTexts.SAMLAttribute, ViewHelpers.GetHtmlAttributes(Html, Model.IsReadonly || !Model.IsSAMLAuthentication)));

            
            #line default
            #line hidden
            
            #line 38 "..\..\..\..\Areas\Survey\Views\Settings\Access.cshtml"
                                                                                                                                                                                            
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div class=\"section\">\r\n                <div class=\"title\">\r\n");

WriteLiteral("                    ");


                     Write(Html.LabelFor(model => model.AutoGeneratePIN, InlineTexts.AutoGeneratePIN));

WriteLiteral(":\r\n                </div>\r\n                <div class=\"field\">\r\n                    <l" +
"abel>");


                      Write(Html.RadioButtonFor(model => model.AutoGeneratePIN, false, ViewHelpers.GetHtmlAttributes(Html, "v-generatePinControl", Model.IsReadonly || Model.Mode == SurveyAccessModes.InvitationOnly)));


                                                                                                                                                                                                                      Write(Labels.No);

WriteLiteral("</label>\r\n                    <span class=\"v-disableableParentGroup\">\r\n               " +
"         <label>");


                          Write(Html.RadioButtonFor(model => model.AutoGeneratePIN, true, ViewHelpers.GetHtmlAttributes(Html, "h-toggleDisableableSection v-generatePinControl", Model.IsReadonly || Model.Mode == SurveyAccessModes.InvitationOnly)));

WriteLiteral(" ");


                                                                                                                                                                                                                                                               Write(Labels.Yes);

WriteLiteral("</label>\r\n                        <span class=\"maskField h-disableableSection\">\r\n");

WriteLiteral("                            ");


                             Write(Labels.Mask);

WriteLiteral(": ");


                        Write(Html.TextBoxFor(model => model.PINGenerationMask, ViewHelpers.GetHtmlAttributes(Html, "small v-generatePinControl", Model.IsReadonly || ((!Model.AutoGeneratePIN) && (Model.Mode == SurveyAccessModes.InvitationOnly)))));

WriteLiteral("\r\n                            <div class=\"error\">");


                                          Write(Html.ValidationMessageFor(model => model.PINGenerationMask));

WriteLiteral("</div>\r\n                        </span>\r\n                    </span>\r\n                " +
"</div>\r\n            </div>\r\n\r\n");

WriteLiteral("            ");


             Write(Html.SectionDropDownListFor(model => model.AllowSaveNContinue, SettingsAccessModel.GetAllowSaveNContinueOptionsSelectList(),
                InlineTexts.AllowSaveNContinue, null, ViewHelpers.GetHtmlAttributes(Html, Model.IsReadonly || Model.IsSaveNContinueDisabled))
);

WriteLiteral("\r\n\r\n");

WriteLiteral("            ");


           Write(Html.SectionTextBoxFor(model => model.Password, InlineTexts.SurveyPassword, ViewHelpers.GetHtmlAttributes(Html, Model.IsReadonly || Model.IsSAMLAuthentication)));

WriteLiteral("\r\n\r\n            <div class=\"section\">\r\n                <div class=\"title\">");


                                Write(Html.LabelFor(model => model.ValidTo, InlineTexts.SurveyExpiration));

WriteLiteral(":</div>\r\n                <div class=\"field\">\r\n                    <label>");


                      Write(Html.RadioButtonFor(model => model.CanSurveyExpire, false, ViewHelpers.GetHtmlAttributes(Html, Model.IsReadonly)));

WriteLiteral(" ");


                                                                                         Write(InlineTexts.NeverExpires);

WriteLiteral("</label>\r\n                    <div class=\"v-disableableParentGroup\">\r\n               " +
"         <label class=\"inlineFieldLabel\">");


                                                     Write(Html.RadioButtonFor(model => model.CanSurveyExpire, true, ViewHelpers.GetHtmlAttributes(Html, "h-toggleDisableableSection", Model.IsReadonly)));


                                                                                                                                                                                     Write(InlineTexts.ValidPeriod);

WriteLiteral("</label>\r\n                        <div class=\"h-disableableSection inlineField expiratio" +
"nField\">\r\n                            <div>\r\n                                <label>");


                                  Write(Labels.From);

WriteLiteral(":</label>\r\n");

WriteLiteral("                                ");


                                 Write(Html.TextBoxFor(model => model.ValidFrom, "{0:g}", ViewHelpers.GetHtmlAttributes(Html, "h-datetimepicker", Model.IsReadonly || (!Model.CanSurveyExpire))));

WriteLiteral("\r\n                            </div>\r\n                            <div>\r\n             " +
"                   <label>");


                                  Write(Labels.To);

WriteLiteral(":</label>\r\n");

WriteLiteral("                                ");


                                 Write(Html.TextBoxFor(model => model.ValidTo, "{0:g}", ViewHelpers.GetHtmlAttributes(Html, "h-datetimepicker", Model.IsReadonly || (!Model.CanSurveyExpire))));

WriteLiteral("\r\n                            </div>\r\n                            <div class=\"error\"" +
">\r\n                                <div>");


                                Write(Html.ValidationMessageFor(model => model.ValidFrom));

WriteLiteral("</div>\r\n                                <div>");


                                Write(Html.ValidationMessageFor(model => model.ValidTo));

WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n            " +
"        </div>\r\n                </div>\r\n            </div>\r\n\r\n");

WriteLiteral("            ");


           Write(Html.SectionTextBoxFor(model => model.LoginPageUrl, InlineTexts.LoginPageUrl, ViewHelpers.GetHtmlAttributes(Html, "v-overridePinControl", Model.IsReadonly || Model.IsSAMLAuthentication)));

WriteLiteral("\r\n\r\n            <div class=\"section\">\r\n                <div class=\"title\">");


                                Write(Html.LabelFor(model => model.EnableLegacyBrowserWarning, InlineTexts.EnableLegacyBrowserWarning));

WriteLiteral(":</div>\r\n                <div class=\"field\">\r\n");

WriteLiteral("                    ");


                     Write(Html.CheckBoxFor(model => model.EnableLegacyBrowserWarning));

WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");


        }
    }
}
