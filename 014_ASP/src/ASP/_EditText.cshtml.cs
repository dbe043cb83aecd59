#pragma warning disable 1591

namespace ASP
{
    using A4Survey.Areas.Settings.Models;
    using Resources;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/_EditText.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode__EditText_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.LongTableModel>
    {
        public _Page_Areas_Settings_Views_MultiMode__EditText_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"file-upload-section section v-fileUploadSection\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title required\"");

WriteLiteral("><label>");

            
            #line 4 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                   Write(Resources.InlineTexts.SelectFileForImport);

            
            #line default
            #line hidden
WriteLiteral(":</label></div>\r\n    <div");

WriteLiteral(" id=\"fileUploadContainer\"");

WriteLiteral(" class=\"field\"");

WriteLiteral("></div>\r\n    <ul");

WriteLiteral(" id=\"h-filesList\"");

WriteLiteral("></ul>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"file-upload-section section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">\r\n        <label>");

            
            #line 11 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
           Write(Resources.Labels.FieldDelimiter);

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <ul>\r\n            <li><label>");

            
            #line 14 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                  Write(Html.RadioButtonFor(x => x.LtTextModel.Separator, ","));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 14 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                                                            Write(Resources.Labels.Comma);

            
            #line default
            #line hidden
WriteLiteral("</label></li>\r\n            <li><label>");

            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                  Write(Html.RadioButtonFor(x => x.LtTextModel.Separator, ";"));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                                                            Write(Resources.Labels.SemiColon);

            
            #line default
            #line hidden
WriteLiteral("</label></li>\r\n            <li><label>");

            
            #line 16 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                  Write(Html.RadioButtonFor(x => x.LtTextModel.Separator, ":"));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 16 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                                                            Write(Resources.Labels.Colon);

            
            #line default
            #line hidden
WriteLiteral("</label></li>\r\n            <li><label>");

            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                  Write(Html.RadioButtonFor(x => x.LtTextModel.Separator, "%20"));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                                                             Write(Resources.Labels.Space);

            
            #line default
            #line hidden
WriteLiteral("</label></li>\r\n            <li><label>");

            
            #line 18 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                  Write(Html.RadioButtonFor(x => x.LtTextModel.Separator, "\\t"));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 18 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                                                             Write(Resources.Labels.Tab);

            
            #line default
            #line hidden
WriteLiteral("</label></li>\r\n            <li><label>");

            
            #line 19 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                  Write(Html.RadioButtonFor(x => x.LtTextModel.Separator, "."));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 19 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                                                                            Write(Resources.Labels.Dot);

            
            #line default
            #line hidden
WriteLiteral("</label></li>\r\n        </ul>\r\n        <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 21 "..\..\Areas\Settings\Views\MultiMode\_EditText.cshtml"
                        Write(Html.ValidationMessageFor(x => x.LtTextModel.Separator));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
