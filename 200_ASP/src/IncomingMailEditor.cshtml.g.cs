#pragma warning disable 1591

namespace ASP {
    #line 4 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using TelvoTia;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
    using A4Survey.Areas.Admin.Models;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Distributions/IncomingMailEditor.cshtml")]
    public class _Page_Areas_Admin_Views_Distributions_IncomingMailEditor_cshtml : System.Web.Mvc.WebViewPage<IncomingMailEditorModel>
    {
        public _Page_Areas_Admin_Views_Distributions_IncomingMailEditor_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
 
            Layout = "~/Views/Shared/_LayoutDialog.cshtml";


            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            
            #line 9 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
  
            DefineSection("scripts", () => {

            
            #line default
            #line hidden
            WriteLiteral("\r\n    <script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n        $(document).ready(function () {\r\n            $(\"#ClientName\").a4autocomplete({\r\n" +
"                ajaxAction: a4.getAction(\"GetClientsForAutocomplete\", \"General\", \"Admin\"),\r\n" +
"                valueProperty: \"Id\",\r\n                labelProperty: \"Name\",\r\n" +
"                altValueField: $(\"#ClientId\")\r\n            })\r\n\r\n" +
"            $(\"#TestConnection\").on(\"click\", function () {\r\n" +
"                parent.incoming.testItem($(\"#Id\").val(), $(\"#Protocol\").val(), $(\"#ServerAddress\").val(), $(\"#ServerPort\").val(), $(\"#Username\").val(), $(\"#Password\").val(), $(\"#UseSSL\").is(\":checked\"));\r\n" +
"            });\r\n        });\r\n    </script>\r\n");

            
            #line 25 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
      
            });
#line default
#line hidden

            WriteLiteral("\r\n");

            
            #line 27 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
  
            using (Html.BeginForm()) {

            
            #line default
            #line hidden
            WriteLiteral("    <div");

            WriteLiteral(" class=\"modernEditor compact\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"header v-header\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"title\"");

            WriteLiteral(">");

            
            #line 31 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
                                   Write(Model.Id == 0 ? Resources.Titles.NewIncomingMailConfig : Resources.Titles.IncomingMailConfigProperties);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" id=\"IncomingMailEditorContainer\"");

            WriteLiteral(" class=\"content\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

            
            #line 34 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 36 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionAutoCompleteFor(x => x.ClientName, x => x.ClientId, Resources.Labels.Customer));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 38 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionTextBoxFor(x => x.Inbox, Resources.Labels.Email, (object)ViewHelpers.GetHtmlAttributes(Html, "input-email", false, false, null)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 40 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionTextBoxFor(x => x.ServerAddress, Resources.Labels.ServerAddress));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 42 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionTextBoxFor(x => x.ServerPort, Resources.Labels.ServerPort));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 44 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionEnumDropDownListFor(x => x.Protocol, Resources.Labels.Protocol));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 46 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionCheckBoxFor(x => x.Active, Resources.Labels.Active));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 48 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionCheckBoxFor(x => x.UseSSL, Resources.Labels.UseSSL));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 50 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionTextBoxFor(x => x.Username, Resources.Labels.UserName, (object)ViewHelpers.GetHtmlAttributes(Html, "input-username", false, false, null)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 52 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.SectionPasswordFor(x => x.Password, Resources.Labels.Password, null, new { encryptedPassword = Model.Password }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("            ");

            
            #line 54 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
       Write(Html.Section(new MvcHtmlString($"<input id=\"TestConnection\" type=\"button\" class=\"v-testConnection button\" value=\"{Resources.Labels.TestConnection}\" />")));

            
            #line default
            #line hidden
            WriteLiteral("\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" class=\"footer fixed\"");

            WriteLiteral(">\r\n            <input");

            WriteLiteral(" type=\"submit\"");

            WriteLiteral(" id=\"submit\"");

            WriteLiteral(" class=\"button primary v-confirmButton button-confirm\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 2443), Tuple.Create("\"", 2476)
            
            #line 56 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2451), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
            
            #line default
            #line hidden
, 2451), false)
            );

            WriteLiteral(" />\r\n            <span");

            WriteLiteral(" class=\"link-button button-cancel\"");

            WriteLiteral(" onclick=\"return modalDialog.close()\"");

            WriteLiteral(">");

            
            #line 57 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
                                                             Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 60 "..\..\Areas\admin\Views\Distributions\IncomingMailEditor.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
