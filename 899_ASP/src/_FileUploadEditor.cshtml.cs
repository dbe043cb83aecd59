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
    
    #line 1 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
    
    #line default
    #line hidden
    using A4Survey.Areas.Survey.Helpers;
    
    #line 2 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 3 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Editors/_FileUploadEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__FileUploadEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.FileUploadQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Editors__FileUploadEditor_cshtml()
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

            
            #line 8 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
       Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("        \r\n");

WriteLiteral("        ");

            
            #line 9 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
       Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"question-main-options\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"inner-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 12 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 13 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_FileUploadEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
#pragma warning restore 1591
