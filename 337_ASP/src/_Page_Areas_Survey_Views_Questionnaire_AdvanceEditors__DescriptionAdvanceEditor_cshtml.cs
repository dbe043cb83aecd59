#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Helpers.HtmlHelpers;
    using A4Survey.Models;
    using A4Survey.Presenters;
    using System.Security.Cryptography;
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
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Models.Workflow;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Services;
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Ontology;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using Resources;
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Persian;
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Presenters;
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey;
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Helpers.HtmlHelpers;
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Start;
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Start.Controllers;
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Start.Models;
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Models.SendData;
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using draw = System.Drawing;
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using drawDrawing2D = System.Drawing.Drawing2D;
    
    #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Http.Sampling;
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Mvc.Collection;
    
    #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Mvc.Extension;
    
    #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Mvc.HttpPost;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models.DomainModels;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using EnumExtention = A4Survey.Ontology.Questionnaire.EnumExtention;
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Helpers;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Helpers.UiHelpers;
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Ontology;
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Models;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Models.Workflow;
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Models.ISAWorkflow;
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Ontology.Questionnaire;
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Ontology.Questionnaire.Condition;
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Ontology.Questionnaire.Logic;
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Ontology.Questionnaire.LoopControl;
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Start.Models;
    
    #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Start.Controllers;
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Helpers.HtmlHelpers;
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Helpers.QuestionnaireHelpers;
    
    #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Helpers.UiHelpers;
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Services;
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Model.Export;
    
    /// <summary>
    ///Web page base type used for the _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DescriptionAdvanceEditor_cshtml.
    /// </summary>
    /// <remarks>This class is generated.</remarks>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditors/_DescriptionAdvanceEditor.cshtml" +
        "")]
    [System.Web.WebPages.PageFileHashAttribute("f4fc5e3643c03f1ec87a28b0d5a03dfd7080fbbc")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DescriptionAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DescriptionAdvanceModel>
    {
        #line hidden
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DescriptionAdvanceEditor_cshtml()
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
        }
    }
}
#pragma warning restore 1591
