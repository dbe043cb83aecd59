namespace ASP {
    using Evsano.API;
    using Evsano.API.Email;
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using A4Survey;
    using Resources;
    
    
    #line 1 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "11.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Distributions/OutgoingMailEditorConfirmation.cshtml")]
    public class _Page_Areas_Settings_Views_Distributions_OutgoingMailEditorConfirmation_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.Models.OutgoingMailEditorModel> {
        
        #line hidden
        
            public _Page_Areas_Settings_Views_Distributions_OutgoingMailEditorConfirmation_cshtml() {
            }

            protected global_asax ApplicationInstance {
                get {
                    return ((global_asax)(this.Context.ApplicationInstance));
                }
            }
        public override void Execute() {

#line 3 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"

            
            #line default
            #line hidden
            
            #line 3 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
  
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

#line 6 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
    
    using (Html.BeginForm())
    {

            
            #line default
            #line hidden
            WriteLiteral("    <div");

            WriteLiteral(" class=\"modernEditor compact\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"header v-header\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"title\"");

            WriteLiteral(">");

#line 10 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
                          Write(Resources.Titles.SystemDefaultOutgoingConfiguration);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" id=\"OutgoingMailDefaultContainer\"");

            WriteLiteral(" class=\"content\"");

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"fr-inline\"");

            WriteLiteral(">");

#line 13 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
                                       Write(Resources.BlockTexts.DefaultOutgoingMailConfirmation);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

            WriteLiteral(" class=\"footer fixed\"");

            WriteLiteral(">\r\n            <input");

            WriteLiteral(" type=\"submit\"");

            WriteLiteral(" name=\"submit\"");

            WriteLiteral(" id=\"submit\"");

            WriteLiteral(" class=\"button primary v-confirmButton button-save\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 666), Tuple.Create("\"", 699)
#line 16 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
, Tuple.Create(Tuple.Create("", 674), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Confirm
#line default
#line hidden
, 674), false)
);

            WriteLiteral(" />\r\n            <input");

            WriteLiteral(" type=\"submit\"");

            WriteLiteral(" name=\"submit\"");

            WriteLiteral(" id=\"cancel\"");

            WriteLiteral(" class=\"button primary\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 786), Tuple.Create("\"", 818)
#line 17 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
, Tuple.Create(Tuple.Create("", 794), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Cancel
#line default
#line hidden
, 794), false)
);

            WriteLiteral(" />\r\n\r\n        </div>\r\n    </div>\r\n");

            
            #line 20 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
            
            #line 21 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.DefaultConfiguration));

            
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.Active));

            
            #line default
            #line hidden
            
            #line 23 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.ClientId));

            
            #line default
            #line hidden
            
            #line 24 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.ClientName));

            
            #line default
            #line hidden
            
            #line 25 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.Connected));

            
            #line default
            #line hidden
            
            #line 26 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.ConnectionStatusDisplay));

            
            #line default
            #line hidden
            
            #line 27 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.DisplayName));

            
            #line default
            #line hidden
            
            #line 28 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.TenantID));

            
            #line default
            #line hidden
            
            #line 29 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.LastConnectionDate));

            
            #line default
            #line hidden
            
            #line 30 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.Password));

            
            #line default
            #line hidden
            
            #line 31 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.SenderEmailAddresses));

            
            #line default
            #line hidden
            
            #line 32 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.SenderEmailAddressesCount));

            
            #line default
            #line hidden
            
            #line 33 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.ServerAddress));

            
            #line default
            #line hidden
            
            #line 34 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.ServerPort));

            
            #line default
            #line hidden
            
            #line 35 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.ServerType));

            
            #line default
            #line hidden
            
            #line 36 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.TestFromEmail));

            
            #line default
            #line hidden
            
            #line 37 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.TestToEmail));

            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.Username));

            
            #line default
            #line hidden
            
            #line 39 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.UseSSL));

            
            #line default
            #line hidden
            
            #line 40 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
Write(Html.HiddenFor(x => x.PreviousDefaultConfiguration));

            
            #line default
            #line hidden

#line 41 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
    
    }

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            
            #line 44 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
   
    DefineSection("afterCloseScript", () => {

            
            #line default
            #line hidden
            WriteLiteral("\r\n    a4.parent().outgoing.refreshDataTable();\r\n");

            
            #line 48 "..\..\Areas\Settings\Views\Distributions\OutgoingMailEditorConfirmation.cshtml"
    });

            
            #line default
            #line hidden
            WriteLiteral("\r\n<script>\r\n    window.onload = function () {\r\n        modalDialog.resize(200, 500)\r\n    };\r\n</script>");

        }
    }
}
#pragma warning restore 1591
