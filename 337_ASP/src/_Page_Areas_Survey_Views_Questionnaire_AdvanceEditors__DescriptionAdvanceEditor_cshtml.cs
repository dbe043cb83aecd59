#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Models;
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
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using Resources;
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey;
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using draw = System.Drawing;
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using drawDrawing2D = System.Drawing.Drawing2D;
    
    #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Helpers;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    using A4Survey.Models;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_DescriptionAdvanceEditor.cshtml"
    
    /// <summary>
    ///Web page base type used for the _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__DescriptionAdvanceEditor_cshtml.
    /// </summary>
    /// <remarks>This class is generated.</remarks>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditors/_DescriptionAdvanceEditor.cshtml" +
        "")]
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
