#pragma warning disable 1591

namespace ASP
{
    #line 1 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 7 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 9 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    
    #line 11 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Editors/_CarrouselEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__CarrouselEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CarrouselQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Editors__CarrouselEditor_cshtml()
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

WriteLiteral(" class=\"question-main-content v-carrouselEditorContainer\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 17 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 18 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
   Write(Html.Partial("ReservedControls/_CardListEditor", Model.CardList));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 19 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
   Write(Html.Partial("Controls/_ChoiceListContainer", Model.ChoiceList));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 20 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
   Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"question-main-options\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"inner-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 23 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 24 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
       Write(Html.Partial("Controls/_QuestionMinMaxSettings", Model.MinMaxSettings));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 25 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
       Write(Html.Partial("Controls/_RandomizationOptions", Model.StatementRandomization));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 26 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
       Write(Html.Partial("Controls/_RandomizationOptions", Model.ChoicesRandomization));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 27 "C:\Torrira\Develop\AcuityNextV2\source\A4Web2\Areas\Survey\Views\Questionnaire\Editors\_CarrouselEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
