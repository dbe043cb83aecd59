/*
 * Renders a question's actions as up to two HTML tables inside a pair of wrapper divs that are
 * always written. The first table lists pre-load actions and the second lists post-answer actions,
 * and each appears only when its collection has at least one item. Pre-load rows go to the
 * "StructurePanels/_QuestionLogicActionPanel" partial, one call per action, each with a row number
 * starting at 1. Post-answer rows are written inline. For them the view opens a questionnaire
 * context from ContextProvider with the model's client, questionnaire and user ids, uses it to
 * summarize every action, and disposes it after the last row.
 */
namespace ASP {
    using A4Survey;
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
    using System;
    using System.Linq;
    using System.Text;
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
    using Torrira.SAT.BLL;
    
    
    
    // /Areas/Survey/Views/Questionnaire/StructurePanels/_QuestionActionsPanel.cshtml
    
    public class _Page_Areas_Survey_Views_Questionnaire_StructurePanels__QuestionActionsPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionLogicPanelModel> {
        
        #line hidden
        public _Page_Areas_Survey_Views_Questionnaire_StructurePanels__QuestionActionsPanel_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if the application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the markup in document order; Write HTML-encodes its value unless it is already
        /// an IHtmlString, while WriteLiteral emits text unchanged.
        /// </summary>
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
WriteLiteral("<div");

WriteLiteral(" class=\"question-logic-panel v-basicQuestionPanel\"");

WriteLiteral(">   \r\n    <div");

WriteLiteral(" class=\"panel-row\"");

WriteLiteral(">\r\n\r\n");

#line 5 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
         // An empty pre-load list skips the whole first column, caption and header included, so no
         // empty table appears.
         if (Model.PreLoadActions.Count() > 0)
        {

#line default
#line hidden

WriteLiteral("        <div");

WriteLiteral(" class=\"panel-col\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" class=\"basic-structure-table\"");

WriteLiteral(">\r\n                <caption>");

#line 8 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                    Write(Resources.Labels.PreLoadActions);

#line default
#line hidden

WriteLiteral("</caption>\r\n                        <thead>\r\n                            <tr>\r\n");

WriteLiteral("                                <th>#</th>\r\n");

WriteLiteral("                                <th");

WriteLiteral(" class=\"left-align-column\"");

WriteLiteral(">");

#line 12 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                                                        Write(Resources.Labels.Type);

#line default
#line hidden

WriteLiteral("</th>\r\n                                <th");

WriteLiteral(" class=\"left-align-column\"");

WriteLiteral(">");

#line 13 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                                                        Write(Resources.Labels.Description);

#line default
#line hidden

WriteLiteral("</th>\r\n                            </tr>\r\n                        </thead>\r\n         " +
"               <tbody>\r\n");

#line 17 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                            // Counter handed to each QuestionLogicPanelActionModel; it starts at 1
                            // and rises after each partial, so three actions get 1, 2 and 3.
                            int i = 1;

#line default
#line hidden

#line 18 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                             foreach (IQuestionPreLoadAction action in Model.PreLoadActions)
                            {
                                // RenderPartial writes straight to this view's output, so the
                                // partial's markup lands inside the tbody opened above, in loop
                                // order.
                                Html.RenderPartial("StructurePanels/_QuestionLogicActionPanel", new QuestionLogicPanelActionModel(Model.QuestionnaireId, action, i));
                                i++;
                            }

#line default
#line hidden

WriteLiteral("\r\n                        </tbody>               \r\n            </table>\r\n    " +
"    </div>\r\n");

#line 25 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
        }

#line default
#line hidden

WriteLiteral("\r\n");

#line 29 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
             // Same emptiness rule as the pre-load table; with no post-answer actions the
             // questionnaire context below is never opened.
             if (Model.PostAnswerActions.Count() > 0)
            {

#line default
#line hidden

WriteLiteral("        <div");

WriteLiteral(" class=\"panel-col\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" class=\"basic-structure-table\"");

WriteLiteral(">\r\n                <caption>");

#line 32 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                        Write(Resources.Labels.PostAnswerActions);

#line default
#line hidden

WriteLiteral("</caption>\r\n                    <thead>\r\n                        <tr>\r\n     " +
"                       <th>#</th>\r\n                            <th>");

#line 36 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                            Write(Resources.Labels.Type);

#line default
#line hidden

WriteLiteral("</th>\r\n                            <th>");

#line 37 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                            Write(Resources.Labels.Description);

#line default
#line hidden

WriteLiteral("</th>\r\n                        </tr>\r\n                    </thead>\r\n     " +
"               <tbody>\r\n");

#line 41 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                // The context lives only for the rows of this table; the using block disposes it
                // after the loop, and also if a summary call throws.
                using (var context = ContextProvider.GetQuestionnaireContext(Model.ClientId, Model.QuestionnaireId, Model.UserId))
                {
                        // A separate counter from the pre-load one, so numbering restarts at 1 in
                        // this table.
                        int i = 1;

#line default
#line hidden

#line 42 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                         foreach (IQuestionPostAnswerAction action in Model.PostAnswerActions)
                        {

#line default
#line hidden

WriteLiteral("                            <tr>\r\n                                <td>");

#line 44 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                               Write(i);

#line default
#line hidden

WriteLiteral("</td>\r\n                                <td>");

#line 45 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                               // The action's enum value name is used as a key into the Types
                               // resources to get a localized label; ResourceManager.GetString
                               // returns null when no entry has that name, and the cell is then
                               // left empty.
                               Write(Resources.Types.ResourceManager.GetString(action.Action.ToString()));

#line default
#line hidden

WriteLiteral("</td>\r\n        ");

WriteLiteral("                        <td>");

#line 46 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                           // The summary comes from the open context, not from the action alone;
                           // Write HTML-encodes it when it is a plain string.
                           Write(context.QuestionActions.GetActionSummary(action));

#line default
#line hidden

WriteLiteral("</td>\r\n                            </tr>\r\n");

#line 48 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
                            // Advances once per written row, after the row's closing tag.
                            i++;
                        }
                }

#line default
#line hidden

WriteLiteral("                    </tbody>                    \r\n            </table>\r\n       " +
" </div>\r\n");

#line 52 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionActionsPanel.cshtml"
            }

#line default
#line hidden

// These closing tags are written on every path, so the wrapper divs appear even when both tables
// are skipped.
WriteLiteral("    </div>     \r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
