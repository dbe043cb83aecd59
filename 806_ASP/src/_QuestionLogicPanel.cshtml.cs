/*
 * Renders a question's display conditions inside a wrapper div: a Skip Logic title, then a "show
 * if" line for AskLogic and a "hide if" line for SkipLogic. The title appears when at least one of
 * the two is set, and each line is written only when its own condition exists. A question with
 * neither condition gets just an empty wrapper div. Each condition is turned into readable text by
 * QuestionnaireHelpers.GetSkipLogicTextualCondition.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.Interfaces;
    using Evsano.API.SAT;
    using Evsano.Data;
    using Evsano.Resources;
    using Evsano.Utilities;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    
    
    
    // /Areas/Survey/Views/Questionnaire/StructurePanels/_QuestionLogicPanel.cshtml
    
    public class _Page_Areas_Survey_Views_Questionnaire_StructurePanels__QuestionLogicPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionLogicPanelModel> {
        
        #line hidden
        public _Page_Areas_Survey_Views_Questionnaire_StructurePanels__QuestionLogicPanel_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; throws InvalidCastException for any
        /// other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
WriteLiteral("<div");

WriteLiteral(" class=\"question-logic-panel v-basicQuestionPanel\"");

WriteLiteral(">   \r\n");

#line 2 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
     // Either condition being non-null is enough for the title; with both null, nothing but the
     // wrapper is written.
     if (Model.SkipLogic != null || Model.AskLogic != null)
    {

#line default
#line hidden

WriteLiteral("        <div");

WriteLiteral(" class=\"simple-section-title\"");

WriteLiteral(">");

#line 4 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
                                    Write(Resources.Labels.SkipLogic);

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 5 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
         // AskLogic goes under the ShowIf label and is always written before SkipLogic.
         if (Model.AskLogic != null)
        {

#line default
#line hidden

WriteLiteral("            <div");

WriteLiteral(" class=\"simple-item\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 7 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
                                         Write(Resources.Labels.ShowIf);

#line default
#line hidden

WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

#line 8 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
                                          // ToString gives a plain string, so Write HTML-encodes
                                          // the condition text instead of emitting it as markup.
                                          Write(QuestionnaireHelpers.GetSkipLogicTextualCondition(Model.AskLogic).ToString());

#line default
#line hidden

WriteLiteral("</span>\r\n            </div>\r\n");

#line 10 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
        }

#line default
#line hidden

#line 11 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
         // SkipLogic goes under the HideIf label; with both set, the section holds two items,
         // show-if first and hide-if second.
         if (Model.SkipLogic != null)
        {

#line default
#line hidden

WriteLiteral("            <div");

WriteLiteral(" class=\"simple-item\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 13 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
                                         Write(Resources.Labels.HideIf);

#line default
#line hidden

WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

#line 14 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
                                          // Same conversion as for AskLogic, so both conditions
                                          // are encoded the same way.
                                          Write(QuestionnaireHelpers.GetSkipLogicTextualCondition(Model.SkipLogic).ToString());

#line default
#line hidden

WriteLiteral("</span>\r\n            </div>\r\n");

#line 16 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
        }

#line default
#line hidden

#line 17 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionLogicPanel.cshtml"
    }

#line default
#line hidden

// Closes the wrapper opened at the start; written on every path.
WriteLiteral("  \r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
