#pragma warning disable 1591

namespace ASP
{
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    using A4Survey;
    
    #line 3 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 1 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Account/ValidateMfa.cshtml")]
    public class _Page_Areas_Home_Views_Account_ValidateMfa_cshtml : global::System.Web.Mvc.WebViewPage<A4Survey.Models.ValidateMfaModel>
    {
        public _Page_Areas_Home_Views_Account_ValidateMfa_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
Layout = "~/Areas/Home/Views/Shared/_LoginLayout.cshtml";
WriteLiteral("\r\n\r\n");


DefineSection("scripts", () => {

WriteLiteral("\r\n    <script>\r\n        var resources = {\r\n            \"MfaResendCodeError\": \"");

#line 23 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                              Write(Html.Raw(Resources.ErrorMessages.MfaResendCodeError));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

#line 32 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
Write(System.Web.Optimization.Scripts.Render("~/bundles/next/js/mfa"));

#line default
#line hidden
WriteLiteral("\r\n");

}
);
WriteLiteral("\r\n<div class=\"login__form-container login__form-container--tall\">\r\n");

#line 37 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
      
        using (Html.BeginForm())
        {
            
#line default
#line hidden

#line 38 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
       Write(Html.AntiForgeryToken());

#line default
#line hidden

WriteLiteral("        <div class=\"login__form mfa__form\">\r\n            <h2>");

#line 39 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Resources.Labels.TwoFactorAuthentication);

#line default
#line hidden
WriteLiteral("</h2>\r\n            <h3>");

#line 40 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(string.Format(Resources.BlockTexts.MfaLabel, Model.MaskedEmail));

#line default
#line hidden
WriteLiteral("</h3>\r\n\r\n            <div>\r\n");

#line 44 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                  
                    var mfaCodeCss = "login-mfa-input";
                    if (!ViewData.ModelState.IsValid)
                    {
                        mfaCodeCss += " incorrect";
                    }
                
#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("                ");

#line 49 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Html.TextBoxFor(m => m.MfaCode[0], new { type = "number", tabindex = 1, maxlength = 1, autocomplete = "off", @class = mfaCodeCss }));

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("                ");

#line 50 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Html.TextBoxFor(m => m.MfaCode[1], new { type = "number", tabindex = 2, maxlength = 1, autocomplete = "off", @class = mfaCodeCss }));

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("                ");

#line 51 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Html.TextBoxFor(m => m.MfaCode[2], new { type = "number", tabindex = 3, maxlength = 1, autocomplete = "off", @class = mfaCodeCss, style = "margin-right: 15px" }));

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("                ");

#line 52 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Html.TextBoxFor(m => m.MfaCode[3], new { type = "number", tabindex = 4, maxlength = 1, autocomplete = "off", @class = mfaCodeCss }));

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("                ");

#line 53 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Html.TextBoxFor(m => m.MfaCode[4], new { type = "number", tabindex = 5, maxlength = 1, autocomplete = "off", @class = mfaCodeCss }));

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("                ");

#line 54 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
           Write(Html.TextBoxFor(m => m.MfaCode[5], new { type = "number", tabindex = 6, maxlength = 1, autocomplete = "off", @class = mfaCodeCss }));

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n\r\n");
WriteLiteral("            ");

#line 58 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
        Write(Html.ValidationSummary(null, new { id = "mfa-validation-summary" }));

#line default
#line hidden
WriteLiteral("\r\n\r\n");
WriteLiteral("            ");

#line 61 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
   Write(Html.SectionCheckBoxFor(m => m.RememberMe, string.Format(Resources.Labels.DontAskAgainDays, A4Survey.LoginManager.RememberMfaExpirationInDays), c: new { id = "login-mfa-remember" }));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            <ul class=\"login__actions\">\r\n                <li>\r\n                    <a href=\"#\" id=\"mfa-resend\">\r\n                        <span class=\"small-labels\">\r\n");

WriteLiteral("                            ");

#line 67 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                       Write(Resources.Labels.MfaResendCode);

#line default
#line hidden

WriteLiteral("\r\n                            <span id=\"mfa-resend-timer\" class=\"hidden\"> (<span i" +
"d=\"mfa-resend-timer-seconds\"></span> ");

#line 68 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                                                                                                                                                    Write(Resources.InlineTexts.Seconds);

#line default
#line hidden
WriteLiteral(")</span>\r\n                        </span>\r\n                    </a>\r\n                </li>\r\n                <li><span class=\"small-labels\">" +
"");

#line 72 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                                          Write(Resources.Labels.MfaCodeNotReceived);

#line default
#line hidden
WriteLiteral("</span></li>\r\n                <li>\r\n                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 2797), Tuple.Create("\"", 2825)
            
#line 74 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
, Tuple.Create(Tuple.Create("", 2804), Tuple.Create<System.Object, System.Int32>(Url.Action("LogOff")
            
#line default
#line hidden
, 2804), false)
);

WriteLiteral(" id=\"back-btn\">\r\n");

WriteLiteral("                        ");

#line 75 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                    Write(IconsHelpers.RenderIcon(Html, "chevron-left"));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("                        &nbsp;\r\n                        <strong>");

#line 77 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
                           Write(Resources.Labels.Back);

#line default
#line hidden
WriteLiteral("</strong>\r\n                    </a>\r\n                </li>\r\n            </ul>\r\n " +
"           <input type=\"submit\" id=\"submit-btn\" class=\"button button--secondary\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3147), Tuple.Create("\"", 3178)
            
#line 81 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
, Tuple.Create(Tuple.Create("", 3155), Tuple.Create<System.Object, System.Int32>(Resources.Labels.LogIn
            
#line default
#line hidden
, 3155), false)
);

WriteLiteral(" />\r\n        </div>\r\n");

#line 83 "/Areas/Home/Views/Account/ValidateMfa.cshtml"
    }
    

#line default
#line hidden
WriteLiteral("</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
