#pragma warning disable 1591

namespace ASP
{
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
    
    #line 1 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
    
    #line default
    #line hidden
    using A4Survey.Areas.Survey.Helpers;
    
    #line 2 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 3 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Editors/_CustomEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__CustomEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CustomQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Editors__CustomEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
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

            
            #line 8 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
       Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 10 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
                                                   Write(Labels.Content);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <textarea");

WriteLiteral(" id=\"\"");

WriteLiteral(" data-name=\"content\"");

WriteLiteral(" class=\"v-translatableSetting custom-question-content v-questionContent\"");

WriteLiteral(">");

            
            #line 11 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
                                                                                                       Write(Model.Content);

            
            #line default
            #line hidden
WriteLiteral("</textarea> \r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 14 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
       Write(Html.Partial("ReservedControls/_VariableEditor", Model.Variables));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 15 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
       Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"question-main-options\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"inner-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 18 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 19 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_CustomEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
#pragma warning restore 1591
