#pragma warning disable 1591

namespace ASP {
    #line 4 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    using TelvoTia;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    using System.Web.Optimization;
    
    #line 12 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Distributions/Incoming.cshtml")]
    public class _Page_Areas_Admin_Views_Distributions_Incoming_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Admin_Views_Distributions_Incoming_cshtml()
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
            DefineSection("scripts", () => {

            WriteLiteral("\r\n");

            WriteLiteral("    ");

            
            #line 21 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
    Write(Scripts.Render("~/bundles/admin"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n    <script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 27 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
              Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"IncomingMailbox\": \"");

            
            #line 28 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                            Write(Html.Raw(Resources.Labels.IncomingMailbox));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ServerAddress\": \"");

            
            #line 29 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                          Write(Html.Raw(Resources.Labels.ServerAddress));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ServerPort\": \"");

            
            #line 30 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                        Write(Html.Raw(Resources.Labels.ServerPort));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Active\": \"");

            
            #line 31 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                    Write(Html.Raw(Resources.Labels.Active));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"UseSSL\": \"");

            
            #line 32 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                    Write(Html.Raw(Resources.Labels.UseSSL));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Protocol\": \"");

            
            #line 33 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                      Write(Html.Raw(Resources.Labels.Protocol));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Customer\": \"");

            
            #line 34 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                     Write(Html.Raw(Resources.Labels.Customer));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 35 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 36 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"TestConnection\": \"");

            
            #line 37 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                           Write(Html.Raw(Resources.Labels.TestConnection));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteConfigurationsResources = {\r\n" +
"            \"Title\": \"");

            
            #line 41 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                    Write(Html.Raw(Resources.Titles.DeleteIncomingMailConfig));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 42 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                      Write(Html.Raw(Resources.BlockTexts.DeleteIncomingMailConfig));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 43 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                           Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 44 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                          Write(Html.Raw(Resources.InlineTexts.DeleteIncomingMailConfigConfirmation));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 46 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
});

            
            #line default
            #line hidden
            WriteLiteral("\r\n<div");

            WriteLiteral(" id=\"main-header\"");

            WriteLiteral(">\r\n");

            WriteLiteral("    ");

            
            #line 49 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n    <div");

            WriteLiteral(" class=\"toolbar\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"button important h-addIncoming button-new\"");

            WriteLiteral(">");

            
            #line 51 "..\..\Areas\admin\Views\Distributions\Incoming.cshtml"
                                                                            Write(Resources.Labels.New);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n    </div>\r\n</div>\r\n<div");

            WriteLiteral(" class=\"main-content\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"v-incomingMailTable\"");

            WriteLiteral("></div>\r\n</div>");

        }
    }
}
