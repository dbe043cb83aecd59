namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey.Areas.Settings.Models;
    using Resources;
    using A4Survey.Helpers;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/_EditAccess.cshtml")]
    public partial class _Page_Areas_Settings_Views_MultiMode__EditAccess_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.LongTableModel>
    {
        public _Page_Areas_Settings_Views_MultiMode__EditAccess_cshtml()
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
            
            #line 1 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral(" class=\"file-upload-section section v-fileUploadSection\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n    <div");
            
            #line 2 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral(" class=\"title required\"");
            
            #line default
            #line hidden
            WriteLiteral("><label>");
            
            #line 2 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
                                                   Write(Resources.InlineTexts.SelectFileForImport);
            
            #line default
            #line hidden
            WriteLiteral(":</label></div>\r\n    <div");
            
            #line 3 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral(" id=\"fileUploadContainer\"");
            
            #line default
            #line hidden
            WriteLiteral(" class=\"field\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n    </div>\r\n    <ul");
            
            #line 5 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral(" id=\"h-filesList\"");
            
            #line default
            #line hidden
            WriteLiteral("></ul>\r\n</div>\r\n\r\n<fieldset>\r\n    <div");
            
            #line 9 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral(" class=\"file-upload-section\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n");
            
            #line 10 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral("        ");
            
            #line 10 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
   Write(Html.SectionTextBoxFor(x => x.LtAccessModel.Table, Resources.Labels.TableName, new { @class = "h-accesstable-autocomplete" }));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n        <fieldset>\r\n            <legend>");
            
            #line 13 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
               Write(Resources.Labels.FieldMapping);
            
            #line default
            #line hidden
            WriteLiteral("</legend>\r\n\r\n");
            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral("            ");
            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
       Write(Html.SectionAutoCompleteFor(x => x.LtAccessModel.FieldMapping.Code, x => x.LtAccessModel.FieldMapping.SelectedCode, Resources.Labels.Code, new { @class = "h-accessFieldmappingCode-autocomplete" }));
            
            #line default
            #line hidden
            WriteLiteral("\r\n            \r\n");
            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
WriteLiteral("            ");
            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\_EditAccess.cshtml"
       Write(Html.SectionAutoCompleteFor(x => x.LtAccessModel.FieldMapping.Label, x => x.LtAccessModel.FieldMapping.SelectedLabel, Resources.Labels.Label, new { @class = "h-accessFieldmappingLabel-autocomplete" }));
            
            #line default
            #line hidden
            WriteLiteral("\r\n        </fieldset>\r\n    </div>\r\n</fieldset>");
        }
    }
    
    
}

#pragma warning restore 1591
