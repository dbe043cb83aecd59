namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
    using PellaLin.Model;
    
    #line default
    #line hidden
    using TelvoTia;
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
    using TelvoTia.OldCode;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
    using Classes;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_CarrouselAdvanceEdit" +
        "or.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CarrouselAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.CarrouselQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CarrouselAdvanceEditor_cshtml()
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
            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
   Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
   Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.ChoicesEliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_CarrouselAdvanceEditor.cshtml"
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.StatementEliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
