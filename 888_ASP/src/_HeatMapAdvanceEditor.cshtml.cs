namespace ASP
{
    using System.ComponentModel.DataAnnotations;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Policy;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.Helpers;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_HeatMapAdvanceEditor.cshtml")]
    public partial class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.HeatMapQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml()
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
 
    #line 28 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));
    #line default
    #line hidden
WriteLiteral("\r\n\r\n");

 
    #line 30 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
    #line default
    #line hidden
WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
