#pragma warning disable 1591

namespace ASP
{
    #line 1 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 7 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 9 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    
    #line 11 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Editors/_RespondentMetaDataEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__RespondentMetaDataEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.RespondentMetaDataModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Editors__RespondentMetaDataEditor_cshtml()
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

WriteLiteral(" class=\"editor-content\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"question-main-content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 17 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">          \r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 19 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
                          Write(Resources.Labels.UserAgent);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"UserAgentVariableName\"");

WriteLiteral(" class=\"v-setting v-variableName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 416), Tuple.Create("\"", 444)
            
            #line 20 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 424), Tuple.Create<System.Object, System.Int32>(Model.MetaUserAgent
            
            #line default
            #line hidden
, 424), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">          \r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 23 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
                          Write(Resources.Labels.OperatingSystem);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"OperatingSystemVariableName\"");

WriteLiteral(" class=\"v-setting v-variableName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 697), Tuple.Create("\"", 731)
            
            #line 24 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 705), Tuple.Create<System.Object, System.Int32>(Model.MetaOperatingSystem
            
            #line default
            #line hidden
, 705), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">          \r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 27 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
                          Write(Resources.Labels.JavaSupport);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"JavaSupportVariableName\"");

WriteLiteral(" class=\"v-setting v-variableName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 976), Tuple.Create("\"", 1006)
            
            #line 28 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 984), Tuple.Create<System.Object, System.Int32>(Model.MetaJavaSupport
            
            #line default
            #line hidden
, 984), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">          \r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 31 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
                          Write(Resources.Labels.BrowserLanguage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"BrowserLanguageVariableName\"");

WriteLiteral(" class=\"v-setting v-variableName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1259), Tuple.Create("\"", 1293)
            
            #line 32 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1267), Tuple.Create<System.Object, System.Int32>(Model.MetaBrowserLanguage
            
            #line default
            #line hidden
, 1267), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">          \r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 35 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
                          Write(Resources.Labels.IpAddress);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"IpAddressVariableName\"");

WriteLiteral(" class=\"v-setting v-variableName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1534), Tuple.Create("\"", 1562)
            
            #line 36 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1542), Tuple.Create<System.Object, System.Int32>(Model.MetaIpAddress
            
            #line default
            #line hidden
, 1542), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">          \r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 39 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
                          Write(Resources.Labels.Referer);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"RefererVariableName\"");

WriteLiteral(" class=\"v-setting v-variableName\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1799), Tuple.Create("\"", 1825)
            
            #line 40 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1807), Tuple.Create<System.Object, System.Int32>(Model.MetaReferer
            
            #line default
            #line hidden
, 1807), false)
);

WriteLiteral(" />\r\n        </div>\r\n\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"question-main-options\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"inner-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 44 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_RespondentMetaDataEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActionsRevision"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
#pragma warning restore 1591
